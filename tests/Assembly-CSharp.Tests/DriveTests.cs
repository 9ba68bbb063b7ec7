/*
 * Drives a simulated, connected robot through joystick, settings, aiming and stop/resume
 * components and asserts on the command text the robot receives. Play builds the boot connection
 * and a UI camera, runs the test's build action and asserts the connection is initialized.
 * Builders such as Joystick and Aim read _connection, so they must run inside that action. Sent
 * wraps an action with two more seconds of frames and returns what was received. At turns offsets
 * from the screen centre into touch positions. The worked numbers in the comments follow from a
 * 150-pixel joystick radius, a 0.1 dead zone, a squared curve and truncation to whole speeds.
 */
using System;
using Behaviours;
using Drive;
using SpheroUnityPlugin;
using SpheroUnityPlugin.AsyncMessages;
using UnityEngine;
using Xunit;
using static Player.Scene;

/// <summary>
/// Driving with the joystick, the driving settings, aiming and the aim-needed pulse, on a connected simulated robot.
/// </summary>
public class DriveTests : GameTest
{
	/// <summary>
	/// Assigned inside Play's callback before build runs. It is what Joystick, Aim and the other
	/// helpers pass as _connectionControl.
	/// </summary>
	ConnectionControlBehaviour _connection;

	/// <summary>
	/// Builds the connection as the boot scene does, a UI camera, and the given objects, and lets the robot connect.
	/// </summary>
	void Play(Action build)
	{
		CaptureRobot();
		PlayConnected(connection =>
		{
			_connection = connection;
			UI("UI");
			build();
		});
		// Every test starts with the connection initialized, or stops here.
		Assert.True(ConnectionControlSingleton.Instance.IsInitialized);
	}

	static GameObject Box(string name, float x, float y, float size)
	{
		GameObject go = Root(name, x, y);
		// The box collider is what the UI touches hit. Its size is the object's touch area in
		// pixels.
		go.AddComponent<BoxCollider>().size = new Vector3(size, size, 1f);
		return go;
	}

	/// <summary>
	/// What the robot receives while the action runs and two seconds after.
	/// </summary>
	string Sent(Action action)
	{
		return Received(() =>
		{
			action();
			Frames(2f);
		});
	}

	static Vector2 At(float x, float y)
	{
		// For example, At(100, 0) is 100 pixels right of the screen centre.
		return new Vector2(Screen.width / 2f + x, Screen.height / 2f + y);
	}

	JoystickTouch Joystick()
	{
		// The wheel radius of 150 normalizes drags. A 100-pixel drag is 100 / 150 = 0.667 of full
		// stick.
		GameObject go = Box("Joystick", 0f, 0f, 300f);
		GameObject puck = Child(go, "Puck");
		var drag = go.AddComponent<DragTouchBehaviour>();
		var joystick = Add<JoystickTouch>(go, "_dragBehaviour", drag, "_puckObject", puck.transform, "_wheelRadius", 150f, "_puckRadius", 40f);
		// Translates joystick positions into robot drive commands through the connection, so the
		// commands appear in Sent's output.
		Add<DriveRobotWithJoystickBehaviour>(go, "_connectionControl", _connection, "_joystickTouch", joystick);
		return joystick;
	}

	[Fact]
	public void ADragDrivesTheRobotAtTheTouchHeadingAndSpeedAndAReleaseStopsIt()
	{
		Play(() => Joystick());

		string drive = Sent(() =>
		{
			UICamera.Press(At(0f, 0f));
			Frames(0.1f);
			UICamera.Drag(At(100f, 0f));
		});
		// Releasing the touch alone produces the stop command.
		string stop = Sent(() => UICamera.Release());

		// 100 of 150 pixels right: heading 90, speed ((0.667 - 0.1) / 0.9)^2 * (0.3 + 0.7 * 0.5) * 255.
		Assert.Contains("robot <- drive(90, 65);", drive);
		Assert.Contains("robot <- stop();", stop);
	}

	[Fact]
	public void ASlowDragFromTheCentreKeepsDrivingUntilTheRelease()
	{
		Play(() => Joystick());
		UICamera.Press(At(0f, 0f));
		string drive = Sent(() =>
		{
			// Twenty 5-pixel steps up to 100 pixels, one per 1/30 s. The last command must be the
			// same 65 as a 100-pixel drag, with heading 0 for straight up.
			for (int y = 5; y <= 100; y += 5)
			{
				UICamera.Drag(At(0f, y));
				Frames(1f / 30f);
			}
		});
		Assert.EndsWith("robot <- drive(0, 65);\n", drive);
	}

	static ToggleClickBehaviour Toggle(string name, float x)
	{
		// With _untoggleOnClick false, clicking an already selected preset keeps it selected.
		return Add<ToggleClickBehaviour>(Box(name, x, 200f, 80f), "_untoggleOnClick", false);
	}

	static UISlider Slider(string name, float y)
	{
		GameObject go = Box(name, 0f, y, 40f);
		// Widened to 400 pixels and centred at x = 0. A press at x = 100 is (100 + 200) / 400 =
		// 0.75 along the slider.
		go.GetComponent<BoxCollider>().size = new Vector3(400f, 40f, 1f);
		go.AddComponent<UIWidget>().width = 400;
		return go.AddComponent<UISlider>();
	}

	[Fact]
	public void APresetAndASliderChangeTheStringsSent()
	{
		Play(() =>
		{
			Joystick();
			ToggleClickBehaviour hard = Toggle("Hard", -300f), soft = Toggle("Soft", -150f), room = Toggle("Room", 150f), open = Toggle("Open", 300f);
			Add<CustomToggleGroupBehaviour>(hard.gameObject, "_toggles", new[] { hard, soft });
			Add<CustomToggleGroupBehaviour>(room.gameObject, "_toggles", new[] { room, open });
			UISlider speed = Slider("Speed", -100f), handling = Slider("Handling", -200f), acceleration = Slider("Acceleration", -300f);
			GameObject go = new GameObject("Presets");
			// Selecting both the hard and open toggles applies the _hardOpen values. The _softRoom
			// values are the other pairing.
			var preset = Add<SetSlidersOnPresetSelectedBehaviour>(go, "_speedSlider", speed, "_handlingSlider", handling, "_accelerationSlider", acceleration,
				"_hardToggle", hard, "_softToggle", soft, "_roomToggle", room, "_openAreaToggle", open,
				"_hardOpenSpeed", 1f, "_hardOpenHandling", 0.6f, "_hardOpenAcceleration", 0.8f, "_softRoomSpeed", 0.5f, "_softRoomHandling", 0.45f, "_softRoomAcceleration", 0.95f);
			Add<SetSpeedScaleOnSliderUpdateBehaviour>(go, "_slider", speed, "_preset", preset);
			Add<SetHandlingScaleOnSliderUpdateBehaviour>(go, "_slider", handling, "_preset", preset);
			Add<SetAccelerationOnSliderUpdateBehaviour>(go, "_slider", acceleration, "_preset", preset);
			// A slider change through this behaviour is what turns the preset into Custom.
			Add<ToggleOnSliderValueChangedBehaviour>(go, "_sliders", new[] { speed, handling, acceleration }, "_toggles", new[] { hard, soft, room, open });
		});

		// Hard floor, open area: handling 5000 - 3500 * 0.6, acceleration 0.8.
		string preset = Sent(() =>
		{
			UICamera.Press(At(-300f, 200f));
			UICamera.Release();
			UICamera.Press(At(300f, 200f));
			UICamera.Release();
		});
		Assert.Contains("robot <- setHandling(2900);", preset);
		Assert.Contains("robot <- setAcceleration(0.8);", preset);
		// The hard/open speed of 1 makes a full forward stick drive at 255.
		Assert.Contains("robot <- drive(0, 255);", Sent(() => ConnectionControlSingleton.Instance.MovementControl.Drive(new Vector2(0f, 1f))));

		// The handling slider at three quarters: 5000 - 3500 * 0.75; the preset becomes Custom.
		string slider = Sent(() =>
		{
			// Tapping a slider sets its value at the tap position, 0.75 here, and the handling
			// behaviour sends the new value.
			UICamera.Press(At(100f, -200f));
			UICamera.Release();
		});
		Assert.Contains("robot <- setHandling(2375);", slider);
		// The slider change switches the stored preset to Custom.
		Assert.Equal(DrivingSettingsPreset.Custom, LazySingletonBehaviour<SettingsController>.Instance.DrivingSettingsDefault);
	}

	DragCalibrateBehaviour Aim(JoystickTouch joystick)
	{
		// Placed 300 pixels right of centre, clear of the 300-pixel joystick box at the centre.
		GameObject go = Box("AimButton", 300f, 0f, 200f);
		var drag = go.AddComponent<DragTouchBehaviour>();
		var calibrate = Add<DragCalibrateBehaviour>(go, "_dragTouch", drag);
		Add<OneTouchCalibrateButton>(go, "_calibrateTarget", calibrate);
		var aim = Add<AimOllieOneTouchBehaviour>(go, "_connectionControl", _connection, "_calibration", calibrate);
		Add<AimSounds>(go, "m_aimOllieBehavior", aim, "m_aimStartSound", Clip("aim start", 0.1f), "m_aimEndSound", Clip("aim end", 0.1f));
		// Pauses the joystick while calibrate is active. The aim tests check this through the
		// missing drive commands and IsPaused.
		Add<PauseJoystickWhileAimingBehaviour>(go, "_joystick", joystick, "_calibrate", calibrate);
		return calibrate;
	}

	[Fact]
	public void AnAimSpinsTheRobotToTheTouchAndATapCalibrates()
	{
		string sounds = "";
		Action<AudioSource, AudioClip> played = (source, clip) => sounds += clip.name + ";";
		AudioSource.Played += played;
		Play(() => Aim(Joystick()));

		// A quarter turn of the finger around the button, counter-clockwise: the robot turns to 270.
		string aim = Sent(() =>
		{
			// The press is 50 pixels right of the button centre. The drag moves it to 50 pixels
			// above.
			UICamera.Press(At(350f, 0f));
			Frames(0.1f);
			UICamera.Drag(At(300f, 50f));
		});
		Assert.Contains("robot <- startAim();", aim);
		Assert.Contains("robot <- drive(270, 0);", aim);

		// The joystick waits while aiming.
		Assert.DoesNotContain("drive", Sent(() =>
		{
			UICamera.Release();
			// A second touch with id 1 on the joystick. It produces no drive while aiming.
			UICamera.Press(At(0f, 0f), 1);
			UICamera.Drag(At(0f, 100f), 1);
			Frames(0.1f);
		}));
		UICamera.Release(1);

		string end = Sent(() =>
		{
			UICamera.Press(At(300f, 50f));
			Frames(0.1f);
			UICamera.Release();
		});
		// calibrate must come right before endAim.
		Assert.Contains("robot <- calibrate();\nrobot <- endAim();", end);
		AudioSource.Played -= played;
		// The start and end sounds each play once, in that order.
		Assert.Equal("aim start;aim end;", sounds);
	}

	[Fact]
	public void LosingTheRobotEndsTheAimAndFreesTheJoystick()
	{
		JoystickTouch joystick = null;
		DragCalibrateBehaviour calibrate = null;
		Play(() =>
		{
			calibrate = Aim(joystick = Joystick());
			// Watches the connection state monitor on the connection object and ends the
			// calibration when the robot is lost.
			Add<StopAimingOnDisconnectBehaviour>(calibrate.gameObject, "_connectionMonitor", _connection.GetComponent<ConnectionStateMonitorBehaviour>(), "_connectionControl", _connection, "_dragCalibrate", calibrate);
		});
		UICamera.Press(At(350f, 0f));
		UICamera.Release();
		Assert.True(joystick.IsPaused);

		// Within 0.5 s of losing the robot, the calibration state is Off and the joystick is
		// unpaused.
		SimulatedRobot.Lose();
		Frames(0.5f);

		Assert.Equal(DragCalibrateBehaviour.CalibrationState.Off, calibrate.State);
		Assert.False(joystick.IsPaused);
	}

	[Fact]
	public void AGyroLimitPulsesTheAimButtonSlowly()
	{
		UIWidget widget = null;
		Play(() =>
		{
			JoystickTouch joystick = Joystick();
			GameObject go = Aim(joystick).gameObject;
			var initialAim = Add<StartAimOnConnectBehaviour>(go, "_connectionControl", _connection);
			var aimNeeded = Add<AimNeededNotificationBehaviour>(go, "_connectionControl", _connection);
			widget = go.GetComponent<UIWidget>();
			// A quarter-second fast fade and a one-second ping-pong fade, both from 1 to 0.2. They
			// start disabled so that only the pulse behaviour enables them.
			TweenAlpha fast = Add<TweenAlpha>(go, "duration", 0.25f, "from", 1f, "to", 0.2f), slow = Add<TweenAlpha>(go, "duration", 1f, "style", UITweener.Style.PingPong, "from", 1f, "to", 0.2f);
			fast.enabled = slow.enabled = false;
			Add<PulseAimButtonAlphaBehaviour>(go, "_aimNeeded", aimNeeded, "_connectionControl", _connection, "_initialAim", initialAim, "_fastAlphaTween", fast, "_slowAlphaTween", slow);
		});
		// Driving ends the aim started on connecting, and with it the fast pulse.
		Sent(() => ConnectionControlSingleton.Instance.MovementControl.Drive(new Vector2(0f, 1f)));
		// Driving ended the initial aim, and the fast pulse with it, so the widget is fully
		// opaque.
		Assert.Equal(1f, widget.alpha);

		SimulatedRobot.ExceedGyroLimit(GyroLimitExceededMessage.GyroAxisLimitExceededMask.XPositive);
		Frames(0.5f);

		// Half way through the one-second fade from 1 to 0.2.
		Assert.Equal(0.6f, widget.alpha, 2);
		// The half-way alpha is 1 + (0.2 - 1) * 0.5 = 0.6, checked to two decimals.
		Assert.Contains("robot <- aimNeededNotification();", RobotLog);
	}

	string Drive(float x, float y)
	{
		return Sent(() => ConnectionControlSingleton.Instance.MovementControl.Drive(new Vector2(x, y)));
	}

	[Fact]
	public void TheSpeedFollowsTheCurveAndTheSpeedSetting()
	{
		Play(() => Joystick());

		// Dead zone 0.1: stop. Then ((0.55 - 0.1) / 0.9)^2 * (0.3 + 0.7 * 0.5); above 0.9 full, times the speed setting.
		Assert.Contains("robot <- stop();", Drive(0f, 0.05f));
		// At 0.55: ((0.55 - 0.1) / 0.9)^2 = 0.25, and 0.25 * 0.65 * 255 = 41.4, truncated to 41.
		Assert.Contains("robot <- drive(0, 41);", Drive(0f, 0.55f));
		// 0.95 is above 0.9, so the stick counts as full: 0.65 * 255 = 165.75, truncated to 165.
		Assert.Contains("robot <- drive(0, 165);", Drive(0f, 0.95f));
		LazySingletonBehaviour<SettingsController>.Instance.SpeedScale = 0f;
		// A speed scale of 0 leaves the base 0.3: 0.3 * 255 = 76.5, giving 76. A scale of 1 gives
		// 1.0 * 255.
		Assert.Contains("robot <- drive(0, 76);", Drive(0f, 0.95f));
		LazySingletonBehaviour<SettingsController>.Instance.SpeedScale = 1f;
		Assert.Contains("robot <- drive(0, 255);", Drive(0f, 0.95f));
	}

	[Fact]
	public void TheHeadingTurnsClockwiseFromUpWithTheOffsetWrapped()
	{
		Play(() => Joystick());
		MovementController controller = ConnectionControlSingleton.Instance.MovementControl;

		// Heading is measured clockwise from up: (1, 0) is 90, (0, -1) is 180, and (-0.7, 0.7) is
		// 315.
		Assert.Contains("robot <- drive(90, 165);", Drive(1f, 0f));
		Assert.Contains("robot <- drive(180, 165);", Drive(0f, -1f));
		Assert.Contains("robot <- drive(315, 165);", Drive(-0.7f, 0.7f));
		controller.SetHeadingOffset(100);
		// Offset 100: left is 270 + 100 = 370, wrapped to 10. Offset -100: up is 0 - 100 = -100,
		// wrapped to 260.
		Assert.Contains("robot <- drive(10, 165);", Drive(-1f, 0f));
		controller.SetHeadingOffset(-100);
		Assert.Contains("robot <- drive(260, 165);", Drive(0f, 1f));
	}

	[Fact]
	public void SwitchDrivesBackwardsTheOtherWayAtOnceAndAimingEndsIt()
	{
		Play(() => Joystick());
		MovementController controller = ConnectionControlSingleton.Instance.MovementControl;
		Drive(1f, 0f);

		// Switching right away re-sends the last drive reversed. Heading 90 + 180 gives 270, and
		// the speed becomes negative.
		Assert.Contains("robot <- drive(270, -165);", Sent(() => controller.Switch = true));
		// With Switch on, a stick at 180 becomes 180 + 180 = 360, wrapped to 0, at speed -41.
		Assert.Contains("robot <- drive(0, -41);", Drive(0f, -0.55f));
		int aimsEnded = 0;
		controller.AimModeEnded += (sender, e) => aimsEnded++;
		string aim = Sent(() => controller.StartAim());
		Assert.False(controller.Switch);
		// StartAim turns Switch off and re-sends the drive un-reversed before startAim.
		Assert.Contains("robot <- drive(180, 41);\nrobot <- startAim();", aim);
		Assert.Equal(0, aimsEnded);
		Drive(0f, 0.55f);
		// StartAim itself does not raise AimModeEnded. The next drive ends the aim.
		Assert.Equal(1, aimsEnded);
	}

	[Fact]
	public void StopDrivingStopsTheRobotAndHoldsTheJoystickUntilResumed()
	{
		JoystickTouch joystick = null;
		StopDrivingRunnableBehaviour stop = null;
		ResumeDrivingRunnableBehaviour resume = null;
		Play(() =>
		{
			joystick = Joystick();
			stop = Add<StopDrivingRunnableBehaviour>(joystick.gameObject, "_connectionControl", _connection);
			resume = Add<ResumeDrivingRunnableBehaviour>(joystick.gameObject, "_connectionControl", _connection);
		});
		UICamera.Press(At(0f, 0f));
		Frames(0.1f);

		// While stopped, drags send no drive. After Run on the resume behaviour, a 100-pixel drag
		// down drives at heading 180 and speed 65.
		Assert.Contains("robot <- stop();", Sent(() => stop.Run()));
		Assert.DoesNotContain("drive", Sent(() => UICamera.Drag(At(0f, 100f))));
		Assert.Contains("robot <- drive(180, 65);", Sent(() =>
		{
			resume.Run();
			UICamera.Drag(At(0f, -100f));
		}));
		// Deactivating the joystick sends a stop.
		Assert.Contains("robot <- stop();", Sent(() => joystick.gameObject.SetActive(false)));
	}
}
