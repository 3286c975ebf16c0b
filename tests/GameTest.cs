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
	}

	public virtual void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
	}
}
