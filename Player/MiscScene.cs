// Stand-in for the engine's player (the start): MiscScene.
using System;
using System.IO;
using Behaviours;
using Connection.AppLifecycleMonitor;
using IdleAnimations;
using IdleAnimations.Behaviours;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The driving scene's idle animations, analytics, orientation hints and lock (LockOrientationToggle:
	/// landscape, tapped again: free), the deep-sleep notice of the connection's background, the
	/// version labels of the advanced settings panel and its demo mode (DemoModeToggle: the robot runs the
	/// demo program until the program prints) and diagnostics button (SendDiagnosticsButton: the robot's
	/// diagnostics go to an e-mail), and the settings panels' sounds.
	/// </summary>
	public static class MiscScene
	{
		/// <summary>
		/// Build looks up DarkBackground, AdvancedSettingsPanel, SettingsPanel and their buttons
		/// and sliders by name rather than creating them, and hangs everything else on one new
		/// "Misc" root; the monitors and touch inputs passed in are shared with the behaviours
		/// added here.
		/// </summary>
		public static void Build(ConnectionControlBehaviour control, ConnectionStateMonitorBehaviour state, BluetoothStateMonitorBehaviour bluetooth, PowerStateMonitorBehaviour power,
			AppLifecycleStateMonitorBehaviour lifecycle, TrickControlBehaviour tricks, JoystickTouch joystick, GestureAreaBehaviour gestures, DragCalibrateBehaviour calibrate)
		{
			// The installed package's version, as Android reports it.
			AndroidJavaObject.Values["versionName"] = "1.0";
			AndroidJavaObject.Values["versionCode"] = 1;

			GameObject go = Scene.Root("Misc");
			// The idle controller gets a timer on the same root and the drag areas of the
			// joystick, gesture area and calibration; each of those three objects must carry a
			// DragTouchBehaviour, or GetComponent puts a null into the array. Idle reads the
			// LookAround and Wiggle macro files right here, so a missing file throws during Build.
			IdleAnimationControlBehaviour idle = Scene.Add<IdleAnimationControlBehaviour>(go, "_connectionControl", control, "_trickControl", tricks,
				"_timer", go.AddComponent<TimerBehaviour>(), "_idleAnimations", new[] { Idle("LookAround"), Idle("Wiggle") },
				"_dragTouches", new[] { joystick.GetComponent<DragTouchBehaviour>(), gestures.GetComponent<DragTouchBehaviour>(), calibrate.GetComponent<DragTouchBehaviour>() });
			// MainAnalytics is handed the idle controller built just above, so it has to come
			// after it; the aim notification and aim behaviours are taken from the calibrate
			// object, the drive behaviour from the joystick.
			Scene.Add<MainAnalytics>(go, "m_trickControl", tricks, "m_aimNeededBehaviour", calibrate.GetComponent<AimNeededNotificationBehaviour>(),
				"m_aimBehaviour", calibrate.GetComponent<AimOllieOneTouchBehaviour>(), "m_gestureAreaBehaviour", gestures, "m_connectionState", state, "m_bluetoothState", bluetooth,
				"m_powerState", power, "m_connectionControl", control, "m_joystickTouch", joystick, "m_driveRobotWithJoystick", joystick.GetComponent<DriveRobotWithJoystickBehaviour>(), "_idleController", idle);
			Scene.Add<StopSoundPlayerOnAppBackgroundBehaviour>(go, "_appLifecycle", lifecycle);

			// The deep-sleep notice is a child of DarkBackground, 250 units below centre.
			GameObject sleep = Scene.Child(Scene.FindPrefab("DarkBackground"), "DeepSleepNotice", 0f, -250f);
			// ShowByShowCountBehaviour governs the localized label, and the next line lets
			// AddShowCountIfDeepSleepBehaviour feed that same count from the connection and
			// Bluetooth monitors.
			ShowByShowCountBehaviour count = Scene.Add<ShowByShowCountBehaviour>(sleep, "_objectToShow", Localized(sleep, "DeepSleepLabel", "DEEP_SLEEP_HINT").gameObject);
			Scene.Add<AddShowCountIfDeepSleepBehaviour>(sleep, "_connectionMonitor", state, "_bluetoothMonitor", bluetooth, "_showCount", count);

			// Both hints are separate roots at the same spot, 300 units below centre; the two
			// orientation behaviours below enable the first in portrait and the second on either
			// landscape side.
			GameObject portrait = Localized(Scene.Root("PortraitHint", 0f, -300f), "RotateHint", "ROTATE_FOR_TRICKS").gameObject;
			GameObject landscape = Localized(Scene.Root("LandscapeHint", 0f, -300f), "TrickModeHint", "TRICK_MODE_HINT").gameObject;
			Scene.Add<EnableGameObjectByOrientationBehaviour>(go, "_gameObject", portrait, "_supportedOrientations", new[] { DeviceOrientation.Portrait });
			Scene.Add<EnableGameObjectByOrientationBehaviour>(go, "_gameObject", landscape, "_supportedOrientations", new[] { DeviceOrientation.LandscapeLeft, DeviceOrientation.LandscapeRight });
			GameObject button = Scene.Button(go, "LockOrientationToggle", -560f, 300f);
			Localized(button, "LockOrientationLabel", "LOCK_ORIENTATION");
			// One ToggleClickBehaviour drives two SetLockedOrientationOnToggle behaviours: the
			// first, given no toggle state, locks to LandscapeLeft, and the second, bound to
			// NotToggled, sets Free; the default-state runnable decides how the toggle starts.
			ToggleClickBehaviour toggle = Scene.Add<ToggleClickBehaviour>(button, "_defaultStateRunnable", button.AddComponent<LockOrientationToggleDefaultRunnableBehaviour>());
			Scene.Add<SetLockedOrientationOnToggleBehaviour>(button, "_toggle", toggle, "_orientation", LockOrientation.LandscapeLeft);
			Scene.Add<SetLockedOrientationOnToggleBehaviour>(button, "_toggle", toggle, "_orientation", LockOrientation.Free, "_toggleState", ToggleClickBehaviour.ToggleState.NotToggled);
			// The skip button has a 100 by 40 area at the bottom left; its own click monitor is
			// what DisableTutorialsOnEventBehaviour listens to.
			GameObject skip = Scene.Button(go, "SkipTutorialsButton", -560f, -330f, 100f, 40f);
			Scene.Label(skip, "SkipTutorialsLabel", "Skip tutorials");
			Scene.Add<DisableTutorialsOnEventBehaviour>(skip, "_eventMonitor", skip.AddComponent<SendEventOnClickBehaviour>());

			GameObject advanced = Scene.FindPrefab("AdvancedSettingsPanel");
			Scene.Add<AppVersionBehaviour>(advanced, "_label", Scene.Label(advanced, "AppVersionLabel", "", 0f, 220f));
			Scene.Add<FirmwareVersionBehaviour>(advanced, "_label", Scene.Label(advanced, "FirmwareVersionLabel", "", 0f, 180f));
			Scene.Add<MacAddressBehaviour>(advanced, "_label", Scene.Label(advanced, "MacAddressLabel", "", 0f, 140f));
			Scene.Add<OllieIdBehaviour>(advanced, "_label", Scene.Label(advanced, "RobotIdLabel", "", 0f, 100f));
			// The demo toggle holds two labels, and the next lines make "on" inactive, so "off"
			// shows first.
			GameObject demo = Scene.Button(advanced, "DemoModeToggle", -300f, -150f, 160f, 80f);
			GameObject on = Scene.Label(demo, "DemoModeOn", "Demo mode: on").gameObject, off = Scene.Label(demo, "DemoModeOff", "Demo mode: off").gameObject;
			on.SetActive(false);
			// The demo program is read from Data/ColorThemes/demo.txt while Build runs, so a
			// missing file throws here.
			TextAsset program = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "ColorThemes", "demo.txt")));
			// The program runner sits on the "on" object and is also handed to the toggle as its
			// reporter, while the abort behaviour is put on the "off" object.
			Scene.Add<DemoModeToggleBehaviour>(demo, "_onStateObject", on, "_offStateObject", off, "_orbBasicReporter", Scene.Add<ExecuteOrbBasicProgramOnEnableBehaviour>(on, "_program", program));
			off.AddComponent<AbortOrbBasicProgramOnStartBehaviour>();
			GameObject diagnostics = Scene.Button(advanced, "SendDiagnosticsButton", 300f, -150f, 160f, 80f);
			Scene.Label(diagnostics, "SendDiagnosticsLabel", "Send diagnostics");
			diagnostics.AddComponent<SendDiagOnClick>();

			// Each panel gets the forward sound for the listed buttons, the back sound for its one
			// back button and the slider sound for its sliders; the advanced panel lists no
			// sliders, so params gives it an empty array.
			Sounds("SettingsPanel", new[] { "ReplayTutorialsButton", "AdvancedSettingsButton" }, "SettingsBackButton", "SpeedSlider", "HandlingSlider", "AccelerationSlider");
			Sounds("AdvancedSettingsPanel", new[] { "DisconnectButton", "ForceFirmwareButton" }, "AdvancedBackButton");
		}

		/// <summary>
		/// A settings panel's button and slider sounds.
		/// </summary>
		static void Sounds(string panel, string[] forward, string back, params string[] sliders)
		{
			// Array.ConvertAll maps each name through Click and through a UISlider lookup; a named
			// object missing that component puts a null into the array.
			Scene.Add<MiscSounds>(Scene.FindPrefab(panel), "m_forwardButtons", Array.ConvertAll(forward, Click), "m_backButtons", new[] { Click(back) },
				"m_sliders", Array.ConvertAll(sliders, name => Scene.FindPrefab(name).GetComponent<UISlider>()),
				"m_forwardSound", Scene.Clip("forward"), "m_backSound", Scene.Clip("back"), "m_sliderSound", Scene.Clip("slider"));
		}

		/// <summary>
		/// Unlike MenusScene.Click, which builds a new button, this finds an existing prefab and
		/// takes the click monitor it already carries.
		/// </summary>
		static SendEventOnClickBehaviour Click(string name)
		{
			return Scene.FindPrefab(name).GetComponent<SendEventOnClickBehaviour>();
		}

		/// <summary>
		/// An idle animation: the macro file the game ships and its sound.
		/// </summary>
		static IdleAnimation Idle(string name)
		{
			// The macro is read as raw bytes and wrapped as-is; its clip is named "idle " plus the
			// animation name, for example "idle Wiggle".
			byte[] macro = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Data", "IdleAnimations", name + ".txt"));
			return new IdleAnimation { MacroTextAsset = new TextAsset(macro), Clip = Scene.Clip("idle " + name) };
		}

		/// <summary>
		/// The label starts with no literal text; LabelLocalizerBehavior gets the key, and the
		/// label is returned so callers can take its gameObject.
		/// </summary>
		static UILabel Localized(GameObject parent, string name, string key)
		{
			UILabel label = Scene.Label(parent, name);
			Scene.Add<LabelLocalizerBehavior>(label.gameObject, "m_Key", key);
			return label;
		}
	}
}
