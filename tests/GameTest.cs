using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh stand-in engine, online, with its own saved data.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.Reset();
		UnityEngine.Random.InitState(1);
		// A cup won in an earlier test would wait for this test's room, as it does after a mini-game.
		GlobalValues.CupToReward_MainScreen = GlobalValues.CupToReward_Ship = GlobalValues.CupToReward_Devices = 0;
	}

	/// <summary>A mouse press and release over a world point through the main camera, a frame each.</summary>
	public static void Click(Vector3 world)
	{
		Vector2 screen = Camera.main.WorldToScreenPoint(world);
		Host.MouseDown(screen);
		Host.Frame();
		Host.MouseUp(screen);
		Host.Frame();
	}

	public static void Click(Component target) { Click(target.transform.position); }

	public static void AssertNoExceptions() { Assert.DoesNotContain(Host.Logs, l => l.StartsWith("[exception]")); }

	public virtual void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
	}
}
