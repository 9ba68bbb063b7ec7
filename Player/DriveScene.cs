// Stand-in for the engine's player (the start): DriveScene.
using Behaviours;
using Connection.AppLifecycleMonitor;
using EndlessMode.Behaviours;
using GameMode.Behaviours;
using StagePresentation.Behaviours;
using StagePresentation.Behaviours.Conditions;
using StagePresentation.Monitors;
using Tricks;
using Tricks.ScoreStrategies.Behaviours;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The driving scene: the connection flow and its notices, the joystick, the aim button, the trick
	/// pad, the trick and score labels, the timed game, the in-drive menu and the sounds.
	/// Touchable objects: Joystick, AimButton, TrickPad, TimedGameButton, MenuButton, and those of
	/// the overlays while shown (UsbHelpButton, HelpBackButton, SummaryDoneButton, the menu's).
	/// </summary>
	public static class DriveScene
	{
		public const string Name = "DriveScene";

		/// <summary>
		/// The connection root is built first because nearly every later builder takes its
		/// monitors. The controls follow in dependency order: the joystick comes before the aim
		/// button, which pauses it and listens at its centre. The trick controller comes before the
		/// timed game and the sounds that read it. The other scenes' builders run last, each given
		/// the references it needs.
		/// </summary>
		public static void Build()
		{
			Scene.UI("DriveUI");
			GameObject connection = Scene.Root("Connection");
			AppLifecycleStateMonitorBehaviour lifecycle = Scene.Add<AppLifecycleStateMonitorBehaviour>(connection);
			ConnectionStateMonitorBehaviour state = Scene.Add<ConnectionStateMonitorBehaviour>(connection);
			// This updater gets the same version constant as the boot scene's updater, so both
			// compare the robot against one value.
			FirmwareUpdaterBehaviour firmware = Scene.Add<FirmwareUpdaterBehaviour>(connection, "_stateMonitor", state, "_firmwareVersion", BootScene.FirmwareVersion);
			ConnectionControlBehaviour control = Scene.Add<ConnectionControlBehaviour>(connection);
			// Each monitor is created before the components that take it. The Bluetooth monitor
			// needs the lifecycle monitor. Discovery and the power monitor need the lifecycle
			// monitor together with the state monitor, and the power monitor also needs the
			// control.
			BluetoothStateMonitorBehaviour bluetooth = Scene.Add<BluetoothStateMonitorBehaviour>(connection, "_lifecycleStateMonitor", lifecycle);
			Scene.Add<BluetoothDiscoveryBehaviour>(connection, "_lifecycle", lifecycle, "_stateMonitor", state, "_bluetoothStateMonitor", bluetooth);
			PowerStateMonitorBehaviour power = Scene.Add<PowerStateMonitorBehaviour>(connection, "_connectionControl", control, "_connectionState", state, "_appLifecycle", lifecycle);
			Scene.Add<AndroidConnectionLifecycleBehaviour>(connection);
			Scene.Add<ExitApplicationOnBackButtonPressed>(connection, "_stateMonitor", state);

			GameObject controls = Scene.Root("Controls");
			// The joystick comes first because the aim, the connection flow, the sounds and the
			// other scenes all take the returned JoystickTouch.
			JoystickTouch joystick = BuildJoystick(controls, control);
			// The calibration behaviour is returned so the sounds and MiscScene can be given it.
			DragCalibrateBehaviour calibrate = BuildAim(controls, control, state, joystick);
			TrickControlBehaviour tricks = BuildTricks(control);
			GestureAreaBehaviour gestures = BuildTrickPad(controls, control);
			// The flow is given the joystick so its start and end runnables can pause and resume
			// driving around the overlays.
			BuildConnectionFlow(connection, state, firmware, control, bluetooth, joystick);
			BuildNotices(state, power);
			BuildTimedGame(tricks);
			// The menu gets the power monitor and the firmware updater, and its settings flow
			// controller receives both along with the orientation lock.
			BuildMenu(control, power, firmware);
			MenusScene.Build(control);
			// The sounds take the calibration and the gesture area as well as the monitors, which
			// is why they are built after every control.
			BuildSounds(state, bluetooth, power, control, tricks, joystick, gestures, calibrate);
			PresentScene.Build(connection);
			MiscScene.Build(control, state, bluetooth, power, lifecycle, tricks, joystick, gestures, calibrate);
			StuntCamScene.Build(control, lifecycle, tricks, joystick);
			DarksideScene.Build(control);
			TutorialScene.Build(control);
		}

		static JoystickTouch BuildJoystick(GameObject controls, ConnectionControlBehaviour control)
		{
			// The wheel radius of 150 is half the button's 300 width. This is the same ratio as
			// the minigame's 120-wide stick with radius 60.
			GameObject go = Scene.Button(controls, "Joystick", -420f, -160f, 300f, 300f);
			GameObject puck = Scene.Child(go, "Puck");
			// This is the joystick's only DragTouchBehaviour. The aim builder later fetches it
			// with GetComponent to watch for centre touches, so adding a second one here would
			// change which one it gets.
			DragTouchBehaviour drag = Scene.Add<DragTouchBehaviour>(go);
			JoystickTouch joystick = Scene.Add<JoystickTouch>(go, "_dragBehaviour", drag, "_puckObject", puck.transform, "_wheelRadius", 150f, "_puckRadius", 40f);
			Scene.Add<DriveRobotWithJoystickBehaviour>(go, "_connectionControl", control, "_joystickTouch", joystick);
			return joystick;
		}

		/// <summary>
		/// A press on the aim button starts aiming; dragging around its centre turns the robot; a
		/// release pauses; a later tap, or a touch on the joystick's centre, ends the aim and calibrates.
		/// </summary>
		static DragCalibrateBehaviour BuildAim(GameObject controls, ConnectionControlBehaviour control, ConnectionStateMonitorBehaviour state, JoystickTouch joystick)
		{
			GameObject go = Scene.Button(controls, "AimButton", -420f, 120f);
			DragTouchBehaviour drag = Scene.Add<DragTouchBehaviour>(go);
			// This single drag behaviour feeds the calibration. The one-touch button and the aim
			// behaviour both act on that same calibration.
			DragCalibrateBehaviour calibrate = Scene.Add<DragCalibrateBehaviour>(go, "_dragTouch", drag);
			Scene.Add<OneTouchCalibrateButton>(go, "_calibrateTarget", calibrate);
			AimOllieOneTouchBehaviour aim = Scene.Add<AimOllieOneTouchBehaviour>(go, "_connectionControl", control, "_calibration", calibrate);
			StartAimOnConnectBehaviour initialAim = Scene.Add<StartAimOnConnectBehaviour>(go, "_connectionControl", control);
			AimNeededNotificationBehaviour aimNeeded = Scene.Add<AimNeededNotificationBehaviour>(go, "_connectionControl", control);
			// Both pulses swing alpha between 1 and 0.2 as a ping-pong, one every 0.25 seconds and
			// the other every second. They start disabled so neither runs by itself at start, and
			// the pulse behaviour receives both.
			TweenAlpha fast = Scene.Add<TweenAlpha>(go, "duration", 0.25f, "style", UITweener.Style.PingPong, "from", 1f, "to", 0.2f);
			TweenAlpha slow = Scene.Add<TweenAlpha>(go, "duration", 1f, "style", UITweener.Style.PingPong, "from", 1f, "to", 0.2f);
			fast.enabled = slow.enabled = false;
			Scene.Add<PulseAimButtonAlphaBehaviour>(go, "_aimNeeded", aimNeeded, "_connectionControl", control, "_initialAim", initialAim, "_fastAlphaTween", fast, "_slowAlphaTween", slow);
			// The disconnect handling gets the same calibration instance that the drag and the
			// one-touch button use.
			Scene.Add<StopAimingOnDisconnectBehaviour>(go, "_connectionMonitor", state, "_connectionControl", control, "_dragCalibrate", calibrate);
			Scene.Add<PauseJoystickWhileAimingBehaviour>(go, "_joystick", joystick, "_calibrate", calibrate);
			// The centre-touch detector sits on the joystick's object and reads the joystick's
			// drag behaviour. That way a touch at the joystick's centre reaches the calibration
			// from outside the aim button.
			Scene.Add<StopAimingOnCenterTouchBehaviour>(joystick.gameObject, "_centerTouch", Scene.Add<CenterTouchBehaviour>(joystick.gameObject, "_dragTouch", joystick.GetComponent<DragTouchBehaviour>()), "_calibrate", calibrate);
			// The aim sounds follow the aim behaviour with a start clip, a loop and an end clip.
			Scene.Add<AimSounds>(go, "m_aimOllieBehavior", aim, "m_aimStartSound", Scene.Clip("aim start"), "m_aimLoopSound", Scene.Clip("aim loop", 2f), "m_aimEndSound", Scene.Clip("aim end"));
			return calibrate;
		}

		/// <summary>
		/// The trick controller, its names and score strategy, and the labels showing tricks and
		/// points.
		/// </summary>
		static TrickControlBehaviour BuildTricks(ConnectionControlBehaviour control)
		{
			GameObject go = Scene.Root("Tricks");
			// 1800 degrees is five full turns, and the Tornado name is configured next to that
			// limit. The four count adjectives begin with an empty string, and the five height
			// adjectives run from Low to Sky High.
			TrickNamesBehaviour names = Scene.Add<TrickNamesBehaviour>(go, "_exceededMaxSpinTrickName", "Tornado", "_maxSpinDegrees", 1800,
				"_baseTrickNames", new[] { TrickName(TrickCategory.Flip, "Flip"), TrickName(TrickCategory.BackFlip, "Back Flip"), TrickName(TrickCategory.RightRoll, "Right Roll"), TrickName(TrickCategory.LeftRoll, "Left Roll") },
				"_countAdjectives", new[] { "", "Double", "Triple", "Quad" }, "_heightAdjectives", new[] { "Low", "Mid", "High", "Huge", "Sky High" });
			// The score saver is shared: the trick controller saves through it, and the reset
			// button below clears through the same instance.
			ScoreSaverBehaviour saver = Scene.Add<ScoreSaverBehaviour>(go);
			PointPerRotationScoreStrategyBehaviour strategy = Scene.Add<PointPerRotationScoreStrategyBehaviour>(go);
			TrickControlBehaviour tricks = Scene.Add<TrickControlBehaviour>(go, "_trickNameBehaviour", names, "_scoreSaver", saver, "_connectionControl", control, "_scoreStrategy", strategy);
			Scene.Add<EnableTricksByOrientationBehaviour>(go, "_trickControl", tricks);

			GameObject hud = Scene.Root("TrickHud", 0f, 280f);
			// The summary behaviour takes arrays; here each holds one label, with the name above
			// its points 40 units lower.
			Scene.Add<UpdateSummaryLabelsBehaviour>(hud, "_trickControlBehaviour", tricks, "_summaryTextLabels", new[] { Scene.Label(hud, "TrickName") }, "_summaryPointLabels", new[] { Scene.Label(hud, "TrickPoints", "", 0f, -40f) });
			Scene.Add<UpdateChainTrickLabelBehaviour>(hud, "_label", Scene.Label(hud, "ChainLabel", "", 200f, 0f), "_trickControl", tricks);
			Scene.Add<UpdateHighScoreLabelBehaviour>(hud, "_label", Scene.Label(hud, "HighScoreLabel", "", -200f, 0f), "_trickControl", tricks);
			// The points fill is a panel clipped to a 40 by 200 region. It is handed to the fill
			// behaviour together with the trick controller.
			Scene.Add<MovePointsFillBehaviour>(hud, "_panel", Scene.Add<UIPanel>(Scene.Child(hud, "PointsFill"), "_baseClipRegion", new Vector4(0f, 0f, 40f, 200f)), "_trickControl", tricks);
			// The strobe tween is created disabled so it does not run at start. The strobe
			// behaviour receives it along with a white flash colour.
			TweenAlpha strobe = Scene.Add<TweenAlpha>(Scene.Child(hud, "Strobe"), "from", 0f, "to", 0f);
			strobe.enabled = false;
			Scene.Add<PointsStrobeBehaviour>(hud, "_trickController", tricks, "_alphaTween", strobe, "_flashColor", new Color(1f, 1f, 1f, 1f));
			GameObject reset = Scene.Button(hud, "ResetHighScoreButton", 500f, 0f);
			Scene.Add<ResetScoresOnTapBehaviour>(reset, "_scoreSaverBehaviour", saver);

			// The endless task: the current task's label, and a short stage when a trick completes it.
			GameObject task = Scene.Root("EndlessTask", 0f, 330f);
			// The task label behaviour is added with no fields, on the label's own object.
			Scene.Label(task, "CurrentTaskLabel").gameObject.AddComponent<CurrentTaskLabelBehaviour>();
			Scene.Add<CompleteTaskOnTrickBehaviour>(task, "_trickControl", tricks);
			GameObject done = Overlay("TaskCompleteOverlay", "Task complete!");
			// The overlay ends when its animation's monitor reports, so the task-complete notice
			// lasts exactly as long as its animation.
			Scene.Add<ShowRootBehaviour>(done, "_endConditions", new[] { Scene.Add<MonitorReportedCondition>(done, "_monitor", Scene.Add<AnimationMonitorBehaviour>(done, "_animation", Animation(done))) });
			GameObject stage = Scene.Child(task, "TaskCompleteStage");
			// The task stage has no preconditions or end conditions; its view ends through the
			// overlay's own condition.
			Scene.Add<StageBehaviour>(stage, "_view", Scene.Add<StageViewBehaviour>(stage, "_viewPrefab", done.GetComponent<ShowRootBehaviour>()), "_startConditions", new[] { stage.AddComponent<OnTaskCompletedConditionBehaviour>() });
			return tricks;
		}

		static TrickNameTuple TrickName(TrickCategory category, string name)
		{
			return new TrickNameTuple { _category = category, _name = name };
		}

		/// <summary>
		/// Swipes left and right spin, up goes crazy, down brakes; a double tap switches and a
		/// touch held still grabs.
		/// </summary>
		static GestureAreaBehaviour BuildTrickPad(GameObject controls, ConnectionControlBehaviour control)
		{
			GameObject pad = Scene.Button(controls, "TrickPad", 330f, -40f, 500f, 500f);
			// The pad's single drag behaviour is shared by both spins and by the gesture area, so
			// they all read the same touch.
			DragTouchBehaviour drag = Scene.Add<DragTouchBehaviour>(pad);
			GameObject go = Scene.Child(pad, "Gestures");
			// Spin direction is the only difference between the two spin runnables, each on its
			// own child object.
			SpinRunnableBehaviour left = Scene.Add<SpinRunnableBehaviour>(Scene.Child(go, "SpinLeft"), "_dragBehaviour", drag, "_spinDirection", SpinDirection.Left);
			SpinRunnableBehaviour right = Scene.Add<SpinRunnableBehaviour>(Scene.Child(go, "SpinRight"), "_dragBehaviour", drag, "_spinDirection", SpinDirection.Right);
			CrazyRunnableBehaviour crazy = Scene.Add<CrazyRunnableBehaviour>(Scene.Child(go, "Crazy"));
			BrakeRunnableBehaviour brake = Scene.Add<BrakeRunnableBehaviour>(Scene.Child(go, "Brake"));
			SwitchRunnableBehaviour swap = Scene.Add<SwitchRunnableBehaviour>(Scene.Child(go, "Switch"));
			GrabRunnableBehaviour grab = Scene.Add<GrabRunnableBehaviour>(Scene.Child(go, "Grab"));
			// The hold gesture wraps the grab and is passed in two places: as the area's
			// single-tap hold and as the last entry of its gesture list.
			SingleTapHoldBehaviour hold = Scene.Add<SingleTapHoldBehaviour>(go, "_runnableBehaviour", grab);
			// The gesture list holds the four swipes, the double tap and the hold, in that order.
			// The area also takes the connection control.
			GestureAreaBehaviour area = Scene.Add<GestureAreaBehaviour>(pad, "_dragBehaviour", drag, "_singleTapHold", hold, "_connectionControl", control, "_gestures", new AbstractGestureBehaviour[] {
				Swipe(go, left, -0.5f, 0f), Swipe(go, right, 0.5f, 0f), Swipe(go, crazy, 0f, 0.5f), Swipe(go, brake, 0f, -0.5f),
				Scene.Add<DoubleTapBehaviour>(go, "_runnableBehaviour", swap), hold });
			// Both of these runnables target the same gesture area.
			Scene.Add<EnableGesturesRunnableBehaviour>(go, "_gestureArea", area);
			Scene.Add<DisableGesturesRunnableBehaviour>(go, "_gestureArea", area);
			return area;
		}

		static SwipeGestureBehaviour Swipe(GameObject go, AbstractGestureRunnableBehvaiour runnable, float x, float y)
		{
			// Each swipe is a final gesture with cancel distances of 0.5 on both axes. The
			// direction is the sign on one axis: the left spin has x -0.5 and y 0, while brake has
			// x 0 and y -0.5.
			return Scene.Add<SwipeGestureBehaviour>(go, "_runnableBehaviour", runnable, "_isFinalGesture", true, "_xDistance", x, "_yDistance", y, "_xCancelDistance", 0.5f, "_yCancelDistance", 0.5f);
		}

		/// <summary>
		/// The connection flow with its overlays, built as prefabs the flow shows and dismisses.
		/// </summary>
		static void BuildConnectionFlow(GameObject connection, ConnectionStateMonitorBehaviour state, FirmwareUpdaterBehaviour firmware,
			ConnectionControlBehaviour control, BluetoothStateMonitorBehaviour bluetooth, JoystickTouch joystick)
		{
			// The empty text gives the dark background no label of its own. Its only text is the
			// seeking label, whose visibility the seeking behaviour ties to the state monitor.
			GameObject background = Overlay("DarkBackground", "");
			Scene.Add<ShowIfSeekingBehaviour>(Scene.Label(background, "Seeking", "Looking for your robot").gameObject, "_stateMonitor", state);

			GameObject proximity = Overlay("ProximityOverlay", "");
			UILabel hold = Scene.Label(proximity, "ProximityOverlayText");
			Scene.Add<ChangeLabelBasedOnDeviceBehaviour>(hold.gameObject, "_labelLocalizer", hold.gameObject.AddComponent<LabelLocalizerBehavior>());
			// The signal animation does not play on start. The seeking behaviour gets it together
			// with a maximum signal strength of 100.
			AfterEffectAnimation seekingFrames = Scene.Add<AfterEffectAnimation>(Scene.Child(proximity, "SignalAnimation"), "totalFrames", 100, "PlayOnStart", false);
			PlayAnimationWhileSeekingBehaviour seeking = Scene.Add<PlayAnimationWhileSeekingBehaviour>(proximity, "_animation", seekingFrames, "_maxSignalStrength", 100);

			GameObject firmwareUpdate = Overlay("FirmwareUpdateOverlay", "");
			// The {0} slot takes the percentage. A replace behaviour and a localizer sit on the
			// same label object, and the progress behaviour is set to show both the percentage and
			// an initializing text.
			UILabel progress = Scene.Label(firmwareUpdate, "FirmwareProgress", "Updating the robot {0}%", 0f, -40f);
			Scene.Add<StringReplaceLabel>(progress.gameObject);
			progress.gameObject.AddComponent<LabelLocalizerBehavior>();
			UpdateFirmwareProgressLabelBehaviour progressLabel = Scene.Add<UpdateFirmwareProgressLabelBehaviour>(progress.gameObject, "_shouldDisplayProgressPercentage", true, "_shouldDisplayInitializingText", true);
			GameObject firmwareComplete = Overlay("FirmwareCompleteOverlay", "The robot is up to date");

			// The flow receives each overlay as a prefab holding its show root. The USB and help
			// overlays close by their buttons, and the minigame is built by ConnectScene. The
			// pause and unpause runnables stop the joystick from driving while the flow runs.
			Scene.Add<ConnectionFlowBehaviour>(connection, "_connectionState", state, "_firmwareUpdater", firmware, "_connectionControl", control, "_bluetoothState", bluetooth,
				"_usbPrefab", ClickDismiss(Overlay("UsbOverlay", "No robot found: is it charged and on?"), "UsbHelpButton"),
				"_helpPrefab", ClickDismiss(Overlay("HelpOverlay", "Help: charge the robot, then hold it near the phone"), "HelpBackButton"),
				"_proximityPrefab", Scene.Add<ProximityShowRootBehaviour>(proximity, "_seekingAnimation", seeking),
				"_firmwareUpdatePrefab", Scene.Add<ShowRootWithLabelUpdateBehaviour>(firmwareUpdate, "_firmwareProgress", progressLabel, "_animation", Animation(firmwareUpdate)),
				"_drivingMinigamePrefab", ConnectScene.Minigame(Overlay("DrivingMinigameOverlay", "Drive to the flags while you wait")),
				"_firmwareCompletePrefab", Scene.Add<ShowRootWithEventAfterAnimationBehaviour>(firmwareComplete, "_animation", Animation(firmwareComplete)),
				"_linkedPrefab", Overlay("LinkedOverlay", "Linked!").AddComponent<InstantiateLinkedPrefabBehaviour>(),
				"_bluetoothPrefab", Overlay("NoBluetoothOverlay", "Bluetooth is off: turn it on to connect").AddComponent<InstantiateNoBluetoothPrefabBehaviour>(),
				"_darkBackgroundPrefab", background.AddComponent<ShowRootBehaviour>(),
				"_connectedPrefab", Overlay("ConnectedOverlay", "Connected").AddComponent<ShowRootBehaviour>(),
				"_startRunnables", new AbstractRunnableBehaviour[] { Scene.Add<PauseJoystickRunnableBehaviour>(connection, "_joystick", joystick) },
				"_endRunnables", new AbstractRunnableBehaviour[] { Scene.Add<UnPauseJoystickRunnableBehaviour>(connection, "_joystick", joystick) });
		}

		/// <summary>
		/// A prefab overlay, with a label saying what it is.
		/// </summary>
		internal static GameObject Overlay(string name, string text)
		{
			GameObject go = Scene.Prefab(name);
			// In front of the controls, so its buttons take the touches.
			go.transform.localPosition = new Vector3(0f, 0f, -1f);
			// An empty text adds no label. DarkBackground gets none, while LinkedOverlay gets a
			// child LinkedOverlayText that says Linked!.
			if (text.Length > 0)
			{
				Scene.Label(go, name + "Text", text);
			}
			return go;
		}

		internal static ShowRootWithClickDismissBehaviour ClickDismiss(GameObject overlay, string buttonName)
		{
			// The dismiss button is 200 by 80 and sits 150 below the overlay's centre. Its click
			// sender is what the show root waits for.
			GameObject button = Scene.Button(overlay, buttonName, 0f, -150f, 200f, 80f);
			return Scene.Add<ShowRootWithClickDismissBehaviour>(overlay, "_doneClickBehaviour", button.AddComponent<SendEventOnClickBehaviour>());
		}

		/// <summary>
		/// A one-second animation that plays when its overlay is shown.
		/// </summary>
		static AfterEffectAnimation Animation(GameObject overlay)
		{
			// Each call adds its own Animation child, so every overlay gets a separate 30-frame
			// animation.
			return Scene.Add<AfterEffectAnimation>(Scene.Child(overlay, "Animation"), "totalFrames", 30);
		}

		static void BuildNotices(ConnectionStateMonitorBehaviour state, PowerStateMonitorBehaviour power)
		{
			GameObject notice = Scene.Root("NotConnectedNotice", 0f, 200f);
			// The notice's background sprite and label are both handed to the notice behaviour,
			// along with the state monitor.
			UISprite background = Scene.Child(notice, "NoticeBackground").AddComponent<UISprite>();
			Scene.Add<NotConnectedNoticeBehaviour>(notice, "_stateMonitor", state, "_label", Scene.Label(notice, "NoticeLabel"), "_background", background);
			GameObject lowBattery = Scene.Root("LowBatteryNotice", 0f, 150f);
			Scene.Label(lowBattery, "LowBatteryLabel", "Battery low: charge your robot");
			// The low-battery notice sits at 150, which is 50 below the not-connected notice, and
			// follows the power monitor.
			Scene.Add<ShowWhenLowBatteryBehaviour>(lowBattery, "_powerMonitor", power);
		}

		/// <summary>
		/// TimedGameButton starts the game stage: its runnable starts the game, the countdown and
		/// score show until the game ends, then the summary shows until SummaryDoneButton.
		/// </summary>
		static void BuildTimedGame(TrickControlBehaviour tricks)
		{
			GameObject go = Scene.Root("TimedGame");
			TimerBehaviour timer = Scene.Add<TimerBehaviour>(go);
			// This is a 30-second game, timed by the timer beside it and scoring through the trick
			// controller.
			GameBehaviour game = Scene.Add<GameBehaviour>(go, "_timer", timer, "_gameDuration", 30f, "_trickController", tricks);
			GameObject button = Scene.Button(go, "TimedGameButton", 560f, -300f);
			// The click condition watches the button's click sender, so a tap on TimedGameButton
			// is what starts the game stage.
			MonitorReportedCondition clicked = Scene.Add<MonitorReportedCondition>(button, "_monitor", button.AddComponent<SendEventOnClickBehaviour>());

			GameObject countdown = Scene.Prefab("GameCountdownOverlay");
			// The countdown label sits 320 up. The score label sits at (300, 320) on its own
			// prefab overlay.
			UILabel clock = Scene.Label(countdown, "CountdownLabel", "", 0f, 320f);
			GameCountdownShowRootBehaviour countdownRoot = Scene.Add<GameCountdownShowRootBehaviour>(countdown, "_countdown", Scene.Add<CountdownClockBehaviour>(clock.gameObject, "_label", clock));
			// The game stage starts on that tap, runs StartGame as its start runnable and ends
			// when the game reports it has ended. Its view is the countdown.
			StageBehaviour stage = Stage(go, "GameStage", game, countdownRoot, clicked, Scene.Add<OnGameEndedConditionBehaviour>(go, "_game", game),
				Scene.Add<StartGameRunnableBehaviour>(go, "_game", game));

			GameObject score = Scene.Prefab("GameScoreOverlay");
			GameScoreShowRootBehaviour scoreRoot = Scene.Add<GameScoreShowRootBehaviour>(score, "_label", Scene.Label(score, "GameScoreLabel", "", 300f, 320f));
			// The score stage starts once the game stage has started, ends with the game and has
			// no runnable. Both stages share the same game instance.
			Stage(go, "GameScoreStage", game, scoreRoot, Scene.Add<StageStartedConditionBehaviour>(go, "_stage", stage), Scene.Add<OnGameEndedConditionBehaviour>(go, "_game", game), null);

			GameObject summary = Overlay("GameSummaryOverlay", "");
			GameObject lines = Scene.Child(summary, "SummaryLines");
			// These are field names of the summary root. Substring(1) drops the leading underscore
			// to name each label, so _trickCountLabel becomes trickCountLabel.
			string[] labels = { "_trickCountLabel", "_totalScoreLabel", "_averageScoreLabel", "_airTimeLabel", "_averageAirTimeLabel", "_switchCountLabel", "_highestScoreTrickLabel", "_coolestTrickLabel", "_lamestTrickLabel" };
			GameSummaryShowRootBehaviour summaryRoot = Scene.Add<GameSummaryShowRootBehaviour>(summary, "_scroller", Scene.Add<AutoAnimateScrollViewBehaviour>(lines, "m_interpolationCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f))));
			for (int i = 0; i < labels.Length; i++)
			{
				// The labels stack 40 apart from y 200: the first sits at 200 and the ninth at 200
				// - 8 × 40 = -120. Only the first, the trick count, starts with text.
				Scene.Set(summaryRoot, labels[i], Scene.Label(lines, labels[i].Substring(1), i == 0 ? "No tricks this time" : "", 0f, 200f - i * 40f));
			}
			GameObject done = Scene.Button(summary, "SummaryDoneButton", 0f, -300f, 200f, 80f);
			// The summary's end condition is its done button's click, set on the same root after
			// the labels.
			Scene.Set(summaryRoot, "_endConditions", new[] { Scene.Add<MonitorReportedCondition>(done, "_monitor", done.AddComponent<SendEventOnClickBehaviour>()) });
			// The summary stage starts when the game stage ends and has no end condition of its
			// own, so it closes through the done button.
			Stage(go, "GameSummaryStage", game, summaryRoot, Scene.Add<StageEndedConditionBehaviour>(go, "_stage", stage), null, null);
		}

		static StageBehaviour Stage(GameObject parent, string name, GameBehaviour game, GameShowRootBehaviour view, AbstractConditionBehaviour start, AbstractConditionBehaviour end, AbstractRunnableBehaviour run)
		{
			GameObject go = Scene.Child(parent, name);
			GameStageViewBehaviour stageView = Scene.Add<GameStageViewBehaviour>(go, "_viewPrefab", view, "_game", game);
			// Start is always a one-element array. A null end or runnable becomes an empty array,
			// so the stage never receives a null entry.
			return Scene.Add<StageBehaviour>(go, "_view", stageView, "_startConditions", new[] { start },
				"_endConditions", end == null ? new AbstractConditionBehaviour[0] : new[] { end },
				"_startRunnables", run == null ? new AbstractRunnableBehaviour[0] : new[] { run });
		}

		/// <summary>
		/// MenuButton opens the menu bar: customize, settings (driving presets and sliders, sound),
		/// advanced settings (disconnect), help and the move list.
		/// </summary>
		static void BuildMenu(ConnectionControlBehaviour control, PowerStateMonitorBehaviour power, FirmwareUpdaterBehaviour firmware)
		{
			GameObject go = Scene.Root("Menu");
			GameObject button = Scene.Button(go, "MenuButton", 560f, 300f);
			// The lock is built here and shared with the settings flow controller below, fixing
			// the portrait orientation during a firmware update.
			LockOrientationOnFirmwareUpdateBehaviour orientationLock = Scene.Add<LockOrientationOnFirmwareUpdateBehaviour>(go, "_connectionControl", control, "_lockToOrientation", DeviceOrientation.Portrait);

			GameObject settings = Overlay("SettingsPanel", "");
			Scene.Label(settings, "SettingsTitle", "Settings", 0f, 300f);
			GameObject presets = Scene.Child(settings, "DrivingPresets");
			// The floor toggles sit on the left and the area toggles on the right;
			// DrivePresetsScene pairs each side as radio buttons.
			ToggleClickBehaviour hard = Toggle(presets, "HardFloorToggle", -300f), soft = Toggle(presets, "SoftFloorToggle", -150f);
			ToggleClickBehaviour room = Toggle(presets, "RoomToggle", 150f), open = Toggle(presets, "OpenAreaToggle", 300f);
			DrivePresetsScene.Build(hard, soft, room, open);
			UISlider speed = Slider(presets, "SpeedSlider", -100f), handling = Slider(presets, "HandlingSlider", -160f), acceleration = Slider(presets, "AccelerationSlider", -220f);
			// Hard room gives speed 0.4, handling 0.35 and acceleration 0.8, while soft open gives
			// 0.9, 0.7 and 1. Open areas get acceleration 1 on either floor. Each soft speed and
			// handling value is above its hard one.
			SetSlidersOnPresetSelectedBehaviour preset = Scene.Add<SetSlidersOnPresetSelectedBehaviour>(presets, "_speedSlider", speed, "_handlingSlider", handling, "_accelerationSlider", acceleration,
				"_hardToggle", hard, "_softToggle", soft, "_roomToggle", room, "_openAreaToggle", open,
				"_hardRoomSpeed", 0.4f, "_hardRoomHandling", 0.35f, "_hardRoomAcceleration", 0.8f, "_hardOpenSpeed", 0.8f, "_hardOpenHandling", 0.6f, "_hardOpenAcceleration", 1f,
				"_softRoomSpeed", 0.5f, "_softRoomHandling", 0.45f, "_softRoomAcceleration", 0.95f, "_softOpenSpeed", 0.9f, "_softOpenHandling", 0.7f, "_softOpenAcceleration", 1f);
			// Each slider writes its own scale and also gets the preset behaviour.
			Scene.Add<SetSpeedScaleOnSliderUpdateBehaviour>(presets, "_slider", speed, "_preset", preset);
			Scene.Add<SetHandlingScaleOnSliderUpdateBehaviour>(presets, "_slider", handling, "_preset", preset);
			Scene.Add<SetAccelerationOnSliderUpdateBehaviour>(presets, "_slider", acceleration, "_preset", preset);
			// The slider watcher gets all three sliders and all four toggles.
			Scene.Add<ToggleOnSliderValueChangedBehaviour>(presets, "_sliders", new[] { speed, handling, acceleration }, "_toggles", new[] { hard, soft, room, open });
			ToggleClickBehaviour sound = Toggle(settings, "SoundToggle", 0f, 200f);
			Scene.Add<SetSoundOnToggleBehaviour>(sound.gameObject, "_toggle", sound);
			// The back button sits at the top left; replay tutorials and advanced settings sit at
			// the bottom.
			Scene.Add<ShowRootWithSettingsEventsBehaviour>(settings, "_backButton", Click(settings, "SettingsBackButton", -500f, 300f),
				"_replayTutorialsButton", Click(settings, "ReplayTutorialsButton", 0f, -300f), "_advancedSettingsButton", Click(settings, "AdvancedSettingsButton", 300f, -300f));

			GameObject advanced = Overlay("AdvancedSettingsPanel", "");
			Scene.Label(advanced, "AdvancedTitle", "Advanced settings", 0f, 300f);
			Scene.Add<ShowRootAdvancedSettingsBehaviour>(advanced, "_backButton", Click(advanced, "AdvancedBackButton", -500f, 300f),
				"_disconnectButton", Click(advanced, "DisconnectButton", 0f, 0f), "_forceFirmwareUpdateButton", Click(advanced, "ForceFirmwareButton", 0f, -150f));

			GameObject bar = Overlay("MenuBar", "");
			Scene.Label(bar, "MenuTitle", "Menu", 0f, 330f);
			// Customize is the only tab active by default. MovesTab fills the _themeSelectButton
			// slot.
			MenuBarButtonStateBehaviour menuBar = Scene.Add<MenuBarButtonStateBehaviour>(bar, "_customizeButton", MenuItem(bar, "CustomizeTab", -300f, true),
				"_settingsButton", MenuItem(bar, "SettingsTab", -100f, false), "_themeSelectButton", MenuItem(bar, "MovesTab", 100f, false), "_helpButton", MenuItem(bar, "HelpTab", 300f, false));
			// The menu flow gets every panel's show root, and customize and help close by their
			// back buttons. The move list text mirrors the gestures built in BuildTrickPad.
			Scene.Add<MenuFlowControlBehaviour>(bar, "_menuBar", menuBar, "_settingsPrefab", settings.GetComponent<ShowRootWithSettingsEventsBehaviour>(),
				"_advancedSettingsPrefab", advanced.GetComponent<ShowRootAdvancedSettingsBehaviour>(),
				"_customizePrefab", ClickDismiss(Overlay("CustomizePanel", "Customize your robot"), "CustomizeBackButton"),
				"_helpPrefab", ClickDismiss(Overlay("MenuHelpPanel", "Help"), "MenuHelpBackButton"),
				"_moveListPrefab", Overlay("MoveListPanel", "Swipe left or right: spin. Up: crazy. Down: brake. Double tap: switch. Hold: grab.").AddComponent<ShowRootBehaviour>());
			// Both stages are added with no fields; the menu bar's dismiss root holds them.
			StageBehaviour settingsStage = Scene.Add<StageBehaviour>(Scene.Child(bar, "SettingsStage"));
			StageBehaviour advancedStage = Scene.Add<StageBehaviour>(Scene.Child(bar, "AdvancedSettingsStage"));
			ShowRootWithMenuBarDismissBehaviour menu = Scene.Add<ShowRootWithMenuBarDismissBehaviour>(bar, "_settingsStage", settingsStage, "_advancedSettingsStage", advancedStage);

			// The menu opens on MenuButton's click sender. The controller also gets the
			// connection, power and firmware references and the orientation lock.
			Scene.Add<ShowSettingsFlowControllerBehaviour>(go, "_clickBehaviour", button.AddComponent<SendEventOnClickBehaviour>(), "_menuBarPrefab", menu,
				"_connection", control, "_lockOnFirmwareUpdate", orientationLock, "_powerState", power, "_firmwareUpdater", firmware);
		}

		static ToggleClickBehaviour Toggle(GameObject parent, string name, float x, float y = 0f)
		{
			// y defaults to 0, so only SoundToggle sets its own height.
			return Scene.Button(parent, name, x, y).AddComponent<ToggleClickBehaviour>();
		}

		static UISlider Slider(GameObject parent, string name, float y)
		{
			// Sliders are 400 by 40 and centred horizontally; their callers space them 60 apart.
			return Scene.Button(parent, name, 0f, y, 400f, 40f).AddComponent<UISlider>();
		}

		static SendEventOnClickBehaviour Click(GameObject parent, string name, float x, float y)
		{
			// The settings and advanced buttons all share this 160 by 80 size.
			return Scene.Button(parent, name, x, y, 160f, 80f).AddComponent<SendEventOnClickBehaviour>();
		}

		static MenuItemButtonBehaviour MenuItem(GameObject bar, string name, float x, bool active)
		{
			GameObject go = Scene.Button(bar, name, x, 250f, 160f, 60f);
			// Each tab's widget is added to the button's object and handed to its item behaviour
			// with the default-active flag.
			return Scene.Add<MenuItemButtonBehaviour>(go, "_spriteWidget", go.AddComponent<ColorizableWidget>(), "_activatedByDefault", active);
		}

		static void BuildSounds(ConnectionStateMonitorBehaviour state, BluetoothStateMonitorBehaviour bluetooth, PowerStateMonitorBehaviour power, ConnectionControlBehaviour control,
			TrickControlBehaviour tricks, JoystickTouch joystick, GestureAreaBehaviour gestures, DragCalibrateBehaviour calibrate)
		{
			GameObject go = Scene.Root("Sounds");
			// The connection sounds read the state, Bluetooth and power monitors and the control.
			Scene.Add<ConnectionSounds>(go, "_connectionState", state, "_bluetoothState", bluetooth, "_powerState", power, "_connectionControl", control,
				"m_connectedSound", Scene.Clip("connected"), "m_connectingSound", Scene.Clip("connecting", 2f), "m_disconnectedSound", Scene.Clip("disconnected"), "m_lowBatterySound", Scene.Clip("low battery"));
			// Most drive sounds are one-clip arrays; the build-up, chain music, preamble and
			// start-driving clips are single clips.
			Scene.Add<DriveSounds>(go, "m_trickControl", tricks, "m_joystickTouch", joystick,
				"m_chainEndSound", new[] { Scene.Clip("chain end") }, "m_newTrickSound", new[] { Scene.Clip("new trick") }, "m_jumpTrickSound", new[] { Scene.Clip("jump trick") },
				"m_newHighScoreSound", new[] { Scene.Clip("new high score") }, "m_scoreUpdatedSound", new[] { Scene.Clip("score") }, "m_jumpEndSound", new[] { Scene.Clip("jump end") },
				"m_chainBuildUpSound", Scene.Clip("chain build-up", 3f), "m_chainBGMSound", Scene.Clip("chain music", 8f), "m_chainEndPreamble", Scene.Clip("chain end preamble"),
				"m_startDrivingSound", Scene.Clip("start driving"));
			// Each axis gets a single clip and a double clip.
			Scene.Add<TrickSummarySounds>(go, "_trickControl", tricks, "_pitchSounds", new[] { Scene.Clip("flip"), Scene.Clip("double flip") },
				"_rollSounds", new[] { Scene.Clip("roll"), Scene.Clip("double roll") }, "_yawSounds", new[] { Scene.Clip("spin"), Scene.Clip("double spin") });
			// The gesture sounds are keyed by SoundType through Sound, while spin, crazy and touch
			// have their own clips.
			Scene.Add<SwipeActionSounds>(go, "m_gestureAreaBehaviour", gestures, "m_touchesStartedSound", Scene.Clip("touch"), "m_spinSounds", new[] { Scene.Clip("spin swipe") },
				"m_gestureSounds", new[] { Sound(SoundType.Brake, "brake"), Sound(SoundType.Switch, "switch"), Sound(SoundType.Grab, "grab"), Sound(SoundType.Jump, "jump"), Sound(SoundType.UpsideDown, "upside down") },
				"m_longSpinStart", Scene.Clip("long spin start"), "m_longSpinLoop", Scene.Clip("long spin loop", 2f), "m_longSpinEnd", Scene.Clip("long spin end"),
				"m_crazyOllieStart", Scene.Clip("crazy start"), "m_crazyOllieLoop", Scene.Clip("crazy loop", 2f), "m_crazyOllieEnd", Scene.Clip("crazy end"));
		}

		static TrickGestureSound Sound(SoundType type, string name)
		{
			// This pairs a gesture's sound type with its clip.
			return new TrickGestureSound { SoundType = type, Sound = Scene.Clip(name) };
		}
	}
}
