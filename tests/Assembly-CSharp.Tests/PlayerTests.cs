using SpheroUnityPlugin;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	internal static ConnectionControlSingleton StartGame()
	{
		Player.Scenes.RegisterAll();
		EngineHost.LoadFirstScene(Player.BootScene.Name);
		Frames(5f);
		return ConnectionControlSingleton.Instance;
	}

	[Fact]
	public void TheBootSceneOpensDriveSceneAndTheRobotConnects()
	{
		ConnectionControlSingleton connection = StartGame();

		Assert.NotNull(Object.FindObjectOfType(typeof(ConnectionFlowBehaviour)));
		Assert.True(connection.IsInitialized);
		Assert.True(SimulatedRobot.Robot.IsOnline);
	}

	[Fact]
	public void AfterThePhoneResumesTheRobotIsConnectedAndInitializedAgain()
	{
		ConnectionControlSingleton connection = StartGame();
		int initializations = 0;
		connection.Initialized += (sender, e) => initializations++;

		EngineHost.Pause(true);
		Frames(1f);
		Assert.False(SimulatedRobot.Robot.IsOnline);
		EngineHost.Pause(false);
		Frames(5f);

		Assert.True(connection != null);
		Assert.True(SimulatedRobot.Robot.IsOnline);
		Assert.Equal(1, initializations);
	}

	[Fact]
	public void TheBackKeyPutsTheConnectedRobotToSleepThenExitsTheApp()
	{
		StartGame();

		string received = Received(delegate
		{
			Input.PressKey(KeyCode.Escape);
			Frames(0.1f);
			Input.ReleaseKey(KeyCode.Escape);
			Frames(1f);
		});

		int sleep = received.IndexOf("robot <- sleep");
		Assert.True(sleep >= 0, received);
		Assert.True(received.IndexOf("[Android] finish()") > sleep, received);
		Assert.Contains("[Android] exit(0)", received);
	}
}
