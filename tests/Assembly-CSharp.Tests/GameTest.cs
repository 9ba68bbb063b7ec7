using System;
using SpheroUnityPlugin;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and a fresh simulated robot: the engine and the robot are process-wide.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		EngineHost.Reset();
		SimulatedRobot.Reset();
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}

	protected static void Frames(float seconds)
	{
		EngineHost.RunFor(seconds, 1f / 30f);
	}
}
