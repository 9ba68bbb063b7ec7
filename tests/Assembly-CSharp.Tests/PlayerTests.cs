/*
 * End-to-end tests that start the game from its boot scene, advance it by simulated seconds of
 * frames, and check the simulated robot's state, what `Received` returns for the steps run in its
 * delegate, and the UI objects that appear. `StartGame` is the shared entry point, and it returns
 * the connection singleton. Tests then pause and resume the engine, drop the robot, press keys or
 * tap buttons, and assert on the captured text.
 */
using SpheroUnityPlugin;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	/// <summary>
	/// Starts the game from the boot scene and runs it for the seconds given (by default long enough for the robot to
	/// connect).
	/// </summary>
	internal static ConnectionControlSingleton StartGame(float seconds = 5f)
	{
		Player.Scenes.RegisterAll();
		EngineHost.LoadFirstScene(Player.BootScene.Name);
		Frames(seconds);
		// The instance is read after the frames have run, so it is the one the boot flow left in
		// place.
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
		// The handler is attached after startup, so the first connection is not counted; the later
		// check for 1 means exactly one re-initialization.
		connection.Initialized += (sender, e) => initializations++;

		EngineHost.Pause(true);
		// Three seconds of paused frames must capture nothing at all, which is why the expected
		// text is the empty string.
		Assert.Equal(string.Empty, Received(() => Frames(3f)));
		EngineHost.Pause(false);
		// A tenth of a second after resuming, the link is expected to be dropped before the five
		// seconds that reconnect it.
		Frames(0.1f);
		Assert.False(SimulatedRobot.Robot.IsOnline);
		Assert.False(connection.IsInitialized);
		Frames(5f);

		Assert.True(connection != null);
		Assert.True(SimulatedRobot.Robot.IsOnline);
		Assert.Equal(1, initializations);
		GameObject joystick = GameObject.Find("Joystick");
		// The joystick's world position is turned into screen pixels through the camera that
		// renders its layer, so the press lands on it.
		Vector2 at = NGUITools.FindCameraForLayer(joystick.layer).WorldToScreenPoint(joystick.transform.position);
		Assert.Contains("robot <- drive(0, 65);", Received(delegate
		{
			UICamera.Press(at);
			Frames(0.1f);
			// Dragging 100 pixels up from the press point must yield the asserted drive command
			// within the captured second.
			UICamera.Drag(at + new Vector2(0f, 100f));
			Frames(1f);
		}));
	}

	[Fact]
	public void APauseWhileTheRobotIsSoughtStopsDiscoveryAndTheResumeStartsItAgain()
	{
		// A 0.3 second start is shorter than the five-second default, so the pause falls while the
		// robot is still being sought.
		StartGame(0.3f);

		EngineHost.Pause(true);
		Frames(3f);
		Assert.False(SimulatedRobot.Robot.IsOnline);
		EngineHost.Pause(false);
		Frames(5f);

		Assert.True(SimulatedRobot.Robot.IsOnline);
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
		// As in the resume test, the count of 1 shows the lost robot caused exactly one new
		// initialization.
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

		// The sleep message's position anchors the order check, because the finish call must come
		// after it.
		int sleep = received.IndexOf("robot <- sleep");
		Assert.True(sleep >= 0, received);
		Assert.True(received.IndexOf("[Android] finish()") > sleep, received);
		Assert.Contains("[Android] exit(0)", received);
	}

	[Fact]
	public void TheDemoModeToggleRunsTheDemoProgramOnTheRobotUntilTheProgramPrints()
	{
		string started = TapInAdvancedSettings("DemoModeToggle");
		Assert.Contains("robot <- execute orbBasic program 10 ", started);
		Assert.NotNull(GameObject.Find("DemoModeOn"));

		string ended = Received(delegate
		{
			SimulatedRobot.PrintOrbBasic();
			Frames(1f);
		});
		// These three commands must arrive in exactly this order, each ending with a newline.
		Assert.Contains("robot <- abort orbBasic program\nrobot <- stabilization on\nrobot <- stop\n", ended);
		Assert.NotNull(GameObject.Find("DemoModeOff"));
	}

	[Fact]
	public void TheDiagnosticsButtonPutsTheRobotsDiagnosticsInAnEmail()
	{
		string sent = TapInAdvancedSettings("SendDiagnosticsButton");

		Assert.Contains("robot <- get L1 diagnostics", sent);
		Assert.Contains("[Android email] to support@robot-helpdesk.example, subject: Diagnostic Information From 0A:00:00:00:0A:01\nName: Robot-0A01\n", sent);
	}

	[Fact]
	public void TheFirmwareLabelShowsTheRobotsVersionAndNotConnectedOnceItIsDisconnected()
	{
		StartGame();
		OpenAdvancedSettings();
		Assert.Equal("1.0", GameObject.Find("FirmwareVersionLabel").GetComponent<UILabel>().text);

		UICamera.Tap(GameObject.Find("DisconnectButton"));
		Frames(1f);
		// The menus are opened again so the label is read after the disconnect rather than from
		// before it.
		OpenAdvancedSettings();
		Assert.Equal("Not Connected", GameObject.Find("FirmwareVersionLabel").GetComponent<UILabel>().text);
	}

	/// <summary>
	/// Opens the menu, its settings, then the advanced settings, each by a tap on its button.
	/// </summary>
	private static void OpenAdvancedSettings()
	{
		foreach (string name in new[] { "MenuButton", "SettingsTab", "AdvancedSettingsButton" })
		{
			UICamera.Tap(GameObject.Find(name));
			// Each tap is followed by a tenth of a second of frames, so the opened panel can
			// appear before the next button is looked up.
			Frames(0.1f);
		}
	}

	/// <summary>
	/// Starts the game, opens the advanced settings and taps the button there; gives what the robot received in the
	/// second after that tap.
	/// </summary>
	private string TapInAdvancedSettings(string button)
	{
		StartGame();
		OpenAdvancedSettings();
		// Only the tap and the second after it are captured; startup and menu navigation fall
		// outside the delegate.
		return Received(delegate
		{
			UICamera.Tap(GameObject.Find(button));
			Frames(1f);
		});
	}
}
