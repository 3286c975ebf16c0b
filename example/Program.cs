// The start: plays the engine's part for the game's first scene and prints what happens.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		// Echo is set before Reset and before any scene is registered.
		Host.Echo = true;
		Host.Reset();
		Scenes.RegisterStart();
		DoorsController.OnDoorsCompleteClose += () => Console.WriteLine("[doors] closed at " + Time.unscaledTime.ToString("F2") + " s");
		bool opened = false;
		DoorsController.OnDoorsCompleteOpen += () =>
		{
			Console.WriteLine("[doors] open at " + Time.unscaledTime.ToString("F2") + " s");
			// Set on every open, so the last open decides; an open while another level is loaded
			// clears it again.
			opened = Application.loadedLevelName == "MainScene";
		};
		Application.LoadLevel("Logo");
		// Counts as done only once the doors have opened in MainScene and no level is loading. 20f
		// bounds the wait.
		bool done = Host.RunUntil(() => opened && !LevelManager.IsLoading, 20f);
		Console.WriteLine(done ? "MainScene is open after " + Time.unscaledTime.ToString("F2") + " s" : "the start did not reach MainScene");
		// Exit code 0 means MainScene was reached, 1 otherwise.
		return done ? 0 : 1;
	}
}
