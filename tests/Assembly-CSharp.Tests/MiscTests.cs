/*
 * Checks idle animations, battery and power notices, orientation handling, labels and the sound
 * setting against a captured simulated robot. Every played clip name is collected in _sounds
 * through the static AudioSource.Played event, which the constructor subscribes to and Dispose
 * unsubscribes from. LoadScene builds the boot connection, a camera and a scene "Connection"
 * object, then lets the test add its components there and return the object to assert on. Connect
 * adds robot discovery and up to ten seconds of frames until the singleton is initialized. Robot
 * reduces the robot's log to bare command lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Connection.AppLifecycleMonitor;
using IdleAnimations;
using IdleAnimations.Behaviours;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Internal.Power;
using Tricks.ScoreStrategies.Behaviours;
using UnityEngine;
using Xunit;
using static Player.Scene;

/// <summary>
/// Idle animations, battery and deep-sleep notices, device orientation, localized and version labels, and the
/// sound setting. The robot's commands are read from standard output, where the robot prints them.
/// </summary>
public class MiscTests : GameTest, IDisposable
{
	/// <summary>
	/// Filled by Heard in play order. Tests compare it to the exact clip names they expect.
	/// </summary>
	readonly List<string> _sounds = new List<string>();

	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets a fresh list and a fresh
	/// subscription.
	/// </summary>
	public MiscTests()
	{
		CaptureRobot();
		AudioSource.Played += Heard;
	}

	void Heard(AudioSource source, AudioClip clip) { _sounds.Add(clip.name); }

	void IDisposable.Dispose()
	{
		AudioSource.Played -= Heard;
		// Unsubscribes first, so the static event does not keep this test's list, then calls the
		// inherited Dispose.
		Dispose();
	}

	[Fact]
	public void LeftUntouchedTheRobotRunsAnIdleMacroAndATouchStopsIt()
	{
		SettingsController.Instance.ShouldPlayTutorials = false;
		DragTouchBehaviour touch = Connect(IdleScene).GetComponent<DragTouchBehaviour>();
		// No idle macro in the first 29 s. By 31 s it has started along with the idle clip.
		Frames(29f);
		Assert.DoesNotContain("execute macro 255", Robot());
		Frames(2f);
		Assert.Contains("execute macro 255", Robot());
		Assert.Contains("idle", _sounds);

		// A touch on the idle area aborts the macro and turns stabilization back on.
		UICamera.Press(touch.gameObject);
		Assert.Contains("abort macro", Robot());
		Assert.Contains("stabilization on", Robot());
	}

	[Fact]
	public void AnIdleMacroEndingTurnsTricksBackOnAndStartsTheFifteenSecondLoop()
	{
		SettingsController.Instance.ShouldPlayTutorials = false;
		Input.SetAcceleration(new Vector3(-1f, 0f, 0f));
		Connect(IdleScene);
		TrickControlBehaviour tricks = GameObject.Find("Tricks").GetComponent<TrickControlBehaviour>();
		Frames(31f);
		// Ending the macro at 31 s turns tricks back on within 1.1 s.
		SimulatedRobot.EndMacro();
		Frames(1.1f);
		Assert.True(tricks.AreTricksEnabled);
		Frames(13.5f);
		// At 14.6 s after the end only the first macro has run. By 15.1 s the loop has started it
		// again.
		Assert.Single(Robot(), line => line == "execute macro 255");
		Frames(0.5f);
		Assert.Equal(2, Robot().FindAll(line => line == "execute macro 255").Count);
	}

	[Fact]
	public void NoIdleAnimationPlaysWhileTutorialsArePendingOrSettingsAreOpen()
	{
		SettingsController settings = SettingsController.Instance;
		GameObject touch = Connect(IdleScene);
		// ShouldPlayTutorials is still at its starting value here, and no macro is expected while
		// tutorials are pending.
		Frames(31f);
		settings.ShouldPlayTutorials = false;
		settings.IsViewingSettings = true;
		// Viewing settings also holds the animation back through 31 s after this tap.
		UICamera.Tap(touch);
		Frames(31f);
		Assert.DoesNotContain("execute macro 255", Robot());

		settings.IsViewingSettings = false;
		Frames(31f);
		Assert.Contains("execute macro 255", Robot());
	}

	[Fact]
	public void ALowBatteryShowsTheNoticeAndPlaysItsSoundUntilTheBatteryIsOk()
	{
		GameObject notice = Connect(BatteryScene);
		Assert.False(notice.activeSelf);

		// Five seconds after the state turns Low, the notice is active and the low-battery sound
		// has played twice.
		SimulatedRobot.SetPowerState(BatteryState.Low);
		Frames(5f);
		Assert.True(notice.activeSelf);
		Assert.Equal(new[] { "low battery", "low battery" }, _sounds);

		SimulatedRobot.SetPowerState(BatteryState.Ok);
		// The notice hides as soon as the state is Ok, without any frames passing.
		Assert.False(notice.activeSelf);
	}

	[Fact]
	public void TheGamesMockPowerMonitorReportsTheNewStateAsThePluginDoes()
	{
		AutoResponsePowerStateMonitorBehaviour mock = null;
		MockConnectionInjectorBehaviour injector = null;
		GameObject notice = LoadScene(delegate(ConnectionControlBehaviour control)
		{
			// The mock starts in the Low state and is the injector's power monitor. The notice
			// shows within 10.1 s of notifications being turned on.
			mock = Add<AutoResponsePowerStateMonitorBehaviour>(control.gameObject, "_batteryState", BatteryState.Low);
			injector = Add<MockConnectionInjectorBehaviour>(control.gameObject, "_powerMonitor", mock);
			return BatteryScene(control);
		});
		Frames(0.1f);
		injector.InjectConnection();
		mock.EnablePowerStateNotifications();
		Frames(10.1f);
		Assert.True(notice.activeSelf);
	}

	[Fact]
	public void TheDeepSleepHintShowsAtTheStartAndGoesOnceTheAdvertisingRobotIsHeardAgain()
	{
		// Starts the whole game through PlayerTests, with the deep-sleep label present at 0.1 s.
		PlayerTests.StartGame(0.1f);
		Assert.NotNull(GameObject.Find("DeepSleepLabel"));

		Frames(1f);
		Assert.Null(GameObject.Find("DeepSleepLabel"));
		Assert.False(SimulatedRobot.Robot.IsOnline);
	}

	[Fact]
	public void TurningThePhoneReLaysTheScreenAndALockHoldsIt()
	{
		GameObject pad = null;
		LockOrientationRunnableBehaviour orientationLock = null;
		Load(delegate
		{
			pad = new GameObject("TrickPad");
			Add<EnableGameObjectByOrientationBehaviour>(new GameObject("Layout"), "_gameObject", pad,
				"_supportedOrientations", new[] { DeviceOrientation.LandscapeLeft, DeviceOrientation.LandscapeRight });
			orientationLock = Add<LockOrientationRunnableBehaviour>(new GameObject("Lock"), "_supportedOrientations", new List<DeviceOrientation> { DeviceOrientation.LandscapeLeft });
		});
		Frames(1f);
		Assert.False(pad.activeSelf);

		// Gravity along -x enables the landscape-only pad.
		Tilt(-1f, 0f);
		Assert.True(pad.activeSelf);

		// Locked to LandscapeLeft, a tilt to portrait leaves the pad enabled.
		orientationLock.Run();
		Tilt(0f, -1f);
		Assert.True(pad.activeSelf);
	}

	[Fact]
	public void LandscapeSidesSwapOnlyThroughPortraitAndAHeldTouchKeepsTheOrientationTillReleased()
	{
		new GameObject("Camera").AddComponent<Camera>();
		GameObject touch = new GameObject("Pad");
		touch.AddComponent<DragTouchBehaviour>();
		DeviceOrientationBehaviour orientation = DeviceOrientationBehaviour.Instance;
		Tilt(-1f, 0f);
		// Going straight from one landscape side to the other keeps LandscapeLeft.
		Tilt(1f, 0f);
		Assert.Equal(DeviceOrientation.LandscapeLeft, orientation.LastGoodOrientation);

		// While the touch is held, a tilt to portrait does not change the orientation. Releasing
		// applies Portrait, after which landscape right is accepted.
		UICamera.Press(touch);
		Tilt(0f, -1f);
		Assert.Equal(DeviceOrientation.LandscapeLeft, orientation.LastGoodOrientation);
		UICamera.Release();
		Assert.Equal(DeviceOrientation.Portrait, orientation.LastGoodOrientation);
		Tilt(1f, 0f);
		Assert.Equal(DeviceOrientation.LandscapeRight, orientation.LastGoodOrientation);
	}

	[Fact]
	public void LabelsShowTheTextOfTheirKeyAndTheAppVersion()
	{
		// The version label is built from these two values as "name (code)".
		AndroidJavaObject.Values["versionName"] = "2.1";
		AndroidJavaObject.Values["versionCode"] = 7;
		UILabel hold = null, title = null, version = null;
		Load(delegate
		{
			hold = new GameObject("Hold").AddComponent<UILabel>();
			// With no key set, this label gets its key from ChangeLabelBasedOnDeviceBehaviour,
			// which picks the Android wording.
			Add<ChangeLabelBasedOnDeviceBehaviour>(hold.gameObject, "_labelLocalizer", hold.gameObject.AddComponent<LabelLocalizerBehavior>());
			title = new GameObject("Title").AddComponent<UILabel>();
			title.text = "untranslated";
			Add<LabelLocalizerBehavior>(title.gameObject, "m_Key", "name_robot_lowercase");
			version = new GameObject("Version").AddComponent<UILabel>();
			Add<AppVersionBehaviour>(version.gameObject, "_label", version);
		});
		Frames(0.1f);
		Assert.Equal("Hold your Android phone near the robot.", hold.text);
		Assert.Equal("name your robot", title.text);
		Assert.Equal("2.1 (7)", version.text);
	}

	[Fact]
	public void WithTheSoundSettingOffNothingIsHeard()
	{
		GameObject toggle = null, button = null;
		Load(delegate
		{
			new GameObject("Camera").AddComponent<Camera>();
			toggle = new GameObject("SoundToggle");
			toggle.AddComponent<ToggleSoundOnClickBehaviour>();
			button = new GameObject("Button");
			Add<PlaySoundOnClick>(button, "m_clip", Clip("click"));
		});
		Frames(0.1f);
		// The first tap turns sound off, so the click plays nothing. The second tap turns it on
		// again.
		UICamera.Tap(toggle);
		UICamera.Tap(button);
		Assert.Empty(_sounds);

		UICamera.Tap(toggle);
		UICamera.Tap(button);
		Assert.Equal(new[] { "click" }, _sounds);
	}

	[Fact]
	public void GoingToTheBackgroundEndsTheAnalyticsSessionOnce()
	{
		LoadScene(delegate(ConnectionControlBehaviour control) { return Add<MainAnalytics>(control.gameObject, "m_connectionControl", control).gameObject; });
		Frames(0.1f);
		FlurryAndroid.Log.Clear();
		EngineHost.Pause(true);
		Frames(0.1f);
		// Each backgrounding logs exactly one SessionEnd event.
		Assert.Single(FlurryAndroid.Log, entry => entry.StartsWith("event SessionEnd"));

		// The next backgrounding ends the next session too.
		EngineHost.Pause(false);
		Frames(0.1f);
		FlurryAndroid.Log.Clear();
		EngineHost.Pause(true);
		Frames(0.1f);
		Assert.Single(FlurryAndroid.Log, entry => entry.StartsWith("event SessionEnd"));
	}

	/// <summary>
	/// The idle animation control, with the game's first macro file; returns the touch area.
	/// </summary>
	static GameObject IdleScene(ConnectionControlBehaviour control)
	{
		GameObject go = new GameObject("Idle");
		// The macro comes from Data/IdleAnimations/LookAround.txt beside the test assembly.
		TextAsset macro = new TextAsset(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Data", "IdleAnimations", "LookAround.txt")));
		GameObject tricks = new GameObject("Tricks");
		// The trick name lists are empty. The idle control watches the single drag touch on the
		// Idle object.
		Add<IdleAnimationControlBehaviour>(go, "_connectionControl", control, "_timer", go.AddComponent<TimerBehaviour>(),
			"_trickControl", Add<TrickControlBehaviour>(tricks, "_connectionControl", control,
				"_trickNameBehaviour", Add<TrickNamesBehaviour>(tricks, "_baseTrickNames", new TrickNameTuple[0], "_countAdjectives", new string[0], "_heightAdjectives", new string[0]),
				"_scoreSaver", tricks.AddComponent<ScoreSaverBehaviour>(), "_scoreStrategy", tricks.AddComponent<PointPerRotationScoreStrategyBehaviour>()),
			"_dragTouches", new List<DragTouchBehaviour> { go.AddComponent<DragTouchBehaviour>() },
			"_idleAnimations", new List<IdleAnimation> { new IdleAnimation { MacroTextAsset = macro, Clip = Clip("idle") } });
		return go;
	}

	/// <summary>
	/// The power monitor, the low-battery notice and the connection sounds; returns the notice.
	/// </summary>
	static GameObject BatteryScene(ConnectionControlBehaviour control)
	{
		// Built on the object LoadScene passes in, which already has the lifecycle and state
		// monitors.
		GameObject go = control.gameObject;
		ConnectionStateMonitorBehaviour state = go.GetComponent<ConnectionStateMonitorBehaviour>();
		PowerStateMonitorBehaviour power = Add<PowerStateMonitorBehaviour>(go, "_connectionControl", control, "_connectionState", state,
			"_appLifecycle", go.GetComponent<AppLifecycleStateMonitorBehaviour>());
		GameObject notice = new GameObject("LowBatteryNotice");
		Add<ShowWhenLowBatteryBehaviour>(notice, "_powerMonitor", power);
		// Plays the low-battery clip named "low battery" when the power monitor reports a low
		// state.
		Add<ConnectionSounds>(go, "_connectionState", state, "_powerState", power, "_connectionControl", control, "m_lowBatterySound", Clip("low battery"));
		return notice;
	}

	static void Tilt(float x, float y)
	{
		Input.SetAcceleration(new Vector3(x, y, 0f));
		// One second of frames lets the orientation follow the new acceleration.
		Frames(1f);
	}

	List<string> Robot()
	{
		// Strips each "robot <- " prefix and splits on newlines, trimming each line, so tests can
		// match exact commands.
		return new List<string>(RobotLog.Replace("robot <- ", "").Split('\n', StringSplitOptions.TrimEntries));
	}

	/// <summary>
	/// The boot scene's connection root, a camera, and a scene connection object (lifecycle, state monitor,
	/// relay) with what the test builds on it.
	/// </summary>
	static GameObject LoadScene(Func<ConnectionControlBehaviour, GameObject> build)
	{
		GameObject built = null;
		Load(delegate
		{
			// The boot scene's connection sits on its own object, separate from the scene's
			// "Connection" object that build receives.
			BootConnection(new GameObject("ConnectionControl"));
			new GameObject("Camera").AddComponent<Camera>();
			GameObject connection = new GameObject("Connection");
			connection.AddComponent<AppLifecycleStateMonitorBehaviour>();
			connection.AddComponent<ConnectionStateMonitorBehaviour>();
			built = build(connection.AddComponent<ConnectionControlBehaviour>());
		});
		return built;
	}

	/// <summary>
	/// Loads the scene, then the robot is found and the connection initialized.
	/// </summary>
	static GameObject Connect(Func<ConnectionControlBehaviour, GameObject> build)
	{
		GameObject built = LoadScene(build);
		RobotProvider.Instance.StartDiscovery(DiscoveryProtocol.BLE);
		// At most 100 steps of 0.1 s, which is 10 s, stopping as soon as the singleton is
		// initialized.
		for (int i = 0; i < 100 && !ConnectionControlSingleton.Instance.IsInitialized; i++)
		{
			Frames(0.1f);
		}
		Assert.True(ConnectionControlSingleton.Instance.IsInitialized);
		return built;
	}
}
