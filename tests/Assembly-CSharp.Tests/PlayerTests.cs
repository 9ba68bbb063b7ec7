using SpheroUnityPlugin;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	private static ConnectionControlSingleton StartGame()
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
	public void AfterAPauseOfSecondsThePhoneResumesWithTheRobotConnectedAndInitializedAgainAndTheJoystickDrives()
	{
		ConnectionControlSingleton connection = StartGame();
		int initializations = 0;
		connection.Initialized += (sender, e) => initializations++;

		EngineHost.Pause(true);
		Assert.Equal(string.Empty, Received(() => Frames(3f)));
		EngineHost.Pause(false);
		Frames(0.1f);
		Assert.False(SimulatedRobot.Robot.IsOnline);
		Frames(5f);

		Assert.True(connection != null);
		Assert.True(SimulatedRobot.Robot.IsOnline);
		Assert.Equal(1, initializations);
		GameObject joystick = GameObject.Find("Joystick");
		Vector2 at = NGUITools.FindCameraForLayer(joystick.layer).WorldToScreenPoint(joystick.transform.position);
		Assert.Contains("robot <- drive(0, 65);", Received(delegate
		{
			UICamera.Press(at);
			Frames(0.1f);
			UICamera.Drag(at + new Vector2(0f, 100f));
			Frames(1f);
		}));
	}

	[Fact]
	public void ARobotWhoseConnectionIsLostIsFoundAgainAndTheConnectionInitializedAgain()
	{
		ConnectionControlSingleton connection = StartGame();
		int initializations = 0;
		connection.Initialized += (sender, e) => initializations++;

		SimulatedRobot.Lose();
		Frames(0.1f);
		Assert.False(SimulatedRobot.Robot.IsOnline);
		Frames(3f);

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
