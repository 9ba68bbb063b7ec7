/*
 * Checks the robot connection flow and the driving minigame against a simulated robot by advancing
 * simulated time and inspecting the result. Build wires one "Connection" object from lifecycle,
 * connection-state, Bluetooth, firmware and control components. It also hands
 * ConnectionFlowBehaviour the overlay prefabs it instantiates. Tests set SimulatedRobot conditions
 * (a failing connection, Bluetooth off, old firmware) before Start, then step time with Frames.
 * They assert which overlay clones are active, the singleton's state and how often the sequence
 * completed. The fields are assigned only inside Build, so they are null until Start or Load has
 * run it.
 */
using Behaviours;
using Connection.AppLifecycleMonitor;
using SpheroUnityPlugin;
using UnityEngine;
using Xunit;
using static Player.Scene;

/// <summary>
/// The connection flow over the connection singleton and the simulated robot: connect, fail, Bluetooth off, reconnect,
/// firmware update; and the minigame played meanwhile.
/// </summary>
public class ConnectTests : GameTest
{
	/// <summary>
	/// Assigned in Build. Tests read IsInitialized, MovementControl, OvalControl and
	/// ConnectionStateMonitor from it.
	/// </summary>
	ConnectionControlSingleton _control;
	ConnectionFlowBehaviour _flow;
	/// <summary>
	/// A second updater, separate from the one given to the singleton. The flow is wired to this
	/// one, and the firmware tests subscribe to its FirmwareIsGood and FirmwareUpdateStarted
	/// events.
	/// </summary>
	FirmwareUpdaterBehaviour _sceneFirmware;
	LockOrientationOnFirmwareUpdateBehaviour _lock;
	/// <summary>
	/// Incremented on each ConnectionSequenceCompleted. Tests expect 0 while the Linked screen is
	/// up and 1 once the sequence ends.
	/// </summary>
	int _completed;

	void Start()
	{
		// Load runs Build first, which assigns _flow. Subscribing before it would dereference a
		// null field.
		Load(Build);
		_flow.ConnectionSequenceCompleted += (sender, e) => _completed++;
	}

	void Build()
	{
		GameObject go = new GameObject("Connection");
		AppLifecycleStateMonitorBehaviour lifecycle = go.AddComponent<AppLifecycleStateMonitorBehaviour>();
		ConnectionStateMonitorBehaviour state = go.AddComponent<ConnectionStateMonitorBehaviour>();
		// Set to version "1.0" with a 3-second update. A robot reporting "0.9" is older, so the
		// firmware tests see an update run.
		FirmwareUpdaterBehaviour firmware = Add<FirmwareUpdaterBehaviour>(go, "_stateMonitor", state, "_firmwareVersion", "1.0", "_updateDuration", 3f);
		// The scene has its own updater, as the driving scene does.
		_sceneFirmware = Add<FirmwareUpdaterBehaviour>(go, "_stateMonitor", state, "_firmwareVersion", "1.0", "_updateDuration", 3f);
		ConnectionControlBehaviour control = go.AddComponent<ConnectionControlBehaviour>();
		_lock = Add<LockOrientationOnFirmwareUpdateBehaviour>(go, "_connectionControl", control);
		// The singleton gets the first updater, not _sceneFirmware. Its initializer, state monitor
		// and lifecycle monitor are the components added on the same object.
		_control = Add<ConnectionControlSingleton>(go, "_ovalInitializationBehaviour", go.AddComponent<OvalInitializerBehaviour>(), "_stateMonitor", state, "_appLifecycle", lifecycle, "_firmwareBehaviour", firmware);
		BluetoothStateMonitorBehaviour bluetooth = Add<BluetoothStateMonitorBehaviour>(go, "_lifecycleStateMonitor", lifecycle);
		Add<BluetoothDiscoveryBehaviour>(go, "_lifecycle", lifecycle, "_stateMonitor", state, "_bluetoothStateMonitor", bluetooth);

		// Each overlay is a named prefab. Shown looks for "<name>(Clone)", the name Unity gives an
		// instantiated copy.
		GameObject proximity = EngineHost.NewPrefab("Proximity");
		PlayAnimationWhileSeekingBehaviour seeking = Add<PlayAnimationWhileSeekingBehaviour>(proximity, "_animation", proximity.AddComponent<AfterEffectAnimation>());
		GameObject update = EngineHost.NewPrefab("Update");
		update.AddComponent<StringReplaceLabel>();
		update.AddComponent<LabelLocalizerBehavior>();
		// Both flags are on because the firmware test reads the progress percentage first and the
		// initializing text afterwards from this label's UILabel.
		UpdateFirmwareProgressLabelBehaviour label = Add<UpdateFirmwareProgressLabelBehaviour>(update, "_shouldDisplayProgressPercentage", true, "_shouldDisplayInitializingText", true);
		GameObject complete = EngineHost.NewPrefab("Complete");
		// Every overlay the flow can show is passed here. Tests tell the flow's stage by which of
		// these clones exist.
		_flow = Add<ConnectionFlowBehaviour>(go, "_connectionState", state, "_firmwareUpdater", _sceneFirmware, "_connectionControl", control, "_bluetoothState", bluetooth,
			"_proximityPrefab", Add<ProximityShowRootBehaviour>(proximity, "_seekingAnimation", seeking),
			"_firmwareUpdatePrefab", Add<ShowRootWithLabelUpdateBehaviour>(update, "_firmwareProgress", label, "_animation", Animation(update)),
			"_drivingMinigamePrefab", EngineHost.NewPrefab("Minigame").AddComponent<DrivingMinigameShowRootBehaviour>(),
			"_firmwareCompletePrefab", Add<ShowRootWithEventAfterAnimationBehaviour>(complete, "_animation", Animation(complete)),
			"_linkedPrefab", EngineHost.NewPrefab("Linked").AddComponent<InstantiateLinkedPrefabBehaviour>(),
			"_bluetoothPrefab", EngineHost.NewPrefab("NoBluetooth").AddComponent<InstantiateNoBluetoothPrefabBehaviour>(),
			"_darkBackgroundPrefab", EngineHost.NewPrefab("Background").AddComponent<ShowRootBehaviour>(),
			"_connectedPrefab", EngineHost.NewPrefab("Connected").AddComponent<ShowRootBehaviour>());
	}

	/// <summary>
	/// One second long, played when its overlay shows.
	/// </summary>
	static AfterEffectAnimation Animation(GameObject go)
	{
		return Add<AfterEffectAnimation>(go, "totalFrames", 30);
	}

	static bool Shown(string name)
	{
		// GameObject.Find returns only active objects, so a clone that exists but is inactive also
		// counts as not shown.
		return GameObject.Find(name + "(Clone)") != null;
	}

	[Fact]
	public void TheRobotConnectsAndTheLinkedScreenShowsThenTheSequenceCompletes()
	{
		Start();
		// At 0.1 s the robot is still being sought, so the proximity screen is shown over the dark
		// background.
		Frames(0.1f);
		Assert.True(Shown("Proximity") && Shown("Background"));

		// By 2.1 s the robot is connected. Its identifier is stored under the OLLIE_UUID key,
		// Linked has replaced Proximity, and the sequence has not yet completed.
		Frames(2f);
		Assert.True(_control.IsInitialized);
		Assert.NotNull(_control.MovementControl);
		Assert.Equal("0A0000000A01", PlayerPrefs.GetString("OLLIE_UUID"));
		Assert.True(Shown("Linked"));
		Assert.False(Shown("Proximity"));
		Assert.Equal(0, _completed);

		// Completion falls within the next 3 s and removes the background. Linked can last up to 7
		// s more.
		Frames(3f);
		Assert.Equal(1, _completed);
		Assert.False(Shown("Background"));
		Frames(7f);
		Assert.False(Shown("Linked"));
	}

	[Fact]
	public void AFailedConnectionShowsProximityAgainAndTheNextAttemptConnects()
	{
		// The first attempt fails. Proximity is hidden at 1.2 s but back by 1.7 s, and the retry
		// connects within 2 s more.
		SimulatedRobot.FailConnection();
		Start();
		Frames(1.2f);
		Assert.False(Shown("Proximity"));

		Frames(0.5f);
		Assert.True(Shown("Proximity"));
		Assert.False(_control.IsInitialized);

		Frames(2f);
		Assert.True(_control.IsInitialized);
		Assert.True(Shown("Linked") && !Shown("Proximity"));
	}

	[Fact]
	public void WithBluetoothOffTheNoticeShowsUntilItIsOnAndThenTheRobotConnects()
	{
		// With Bluetooth powered off, only the no-Bluetooth notice and the background show.
		// Powering it on lets discovery proceed, and the robot is initialized within 5 s.
		SimulatedRobot.BluetoothState = BluetoothState.Powered_Off;
		Start();
		Frames(2f);
		Assert.True(Shown("NoBluetooth") && Shown("Background"));
		Assert.False(_control.IsInitialized);

		SimulatedRobot.BluetoothState = BluetoothState.Powered_On;
		Frames(5f);
		Assert.False(Shown("NoBluetooth"));
		Assert.True(_control.IsInitialized);
	}

	[Fact]
	public void AfterTheSequenceARobotThatSleepsIsFoundAgainAndReconnectsWithoutTheProximityScreen()
	{
		Start();
		// Six seconds is past the completed sequence, so the reconnection after Sleep shows only
		// the Connected overlay.
		Frames(6f);
		SimulatedRobot.Sleep();
		Frames(0.1f);
		Assert.Empty(RobotProvider.Instance.ConnectedRobots);
		Assert.False(Shown("Proximity"));

		Frames(2f);
		Assert.Single(RobotProvider.Instance.ConnectedRobots);
		Assert.True(Shown("Connected"));
		Assert.False(Shown("Proximity") || Shown("Linked") || Shown("Background"));
	}

	[Fact]
	public void OnceTheFlowIsGoneABackgroundingLeavesTheConnectionStateAlone()
	{
		// Set to the iPhone platform before Start. After the flow is destroyed, pausing the app
		// must not move the state away from Connected.
		EngineHost.SetPlatform(RuntimePlatform.IPhonePlayer, false);
		Start();
		Frames(6f);
		Object.Destroy(_flow);
		Frames(0.1f);

		EngineHost.Pause(true);
		Assert.Equal(Connection.ConnectionState.Connected, _control.ConnectionStateMonitor.ConnectionState);
	}

	[Fact]
	public void AnOldFirmwareIsUpdatedWhileTheMinigameShowsThenTheCompleteAndLinkedScreensFollow()
	{
		// With robot firmware "0.9" the update starts. At 2.7 s the label's percentage has two
		// digits, 10 to 99, which is what the pattern matches.
		SimulatedRobot.FirmwareVersion = "0.9";
		Start();
		Frames(2.7f);
		UILabel label = GameObject.Find("Update(Clone)").GetComponent<UILabel>();
		Assert.Matches(@"^Updating firmware: [1-9][0-9]%$", label.text);
		Assert.True(Shown("Minigame"));
		string initializing = null;
		// Subscribed after the checks above, so the handler records the label text at the moment
		// FirmwareIsGood is raised.
		_sceneFirmware.FirmwareIsGood += (sender, e) => initializing = label.text;

		Frames(2.3f);
		Assert.Equal("Getting ready...", initializing);
		Assert.True(_control.IsInitialized);
		Assert.True(Shown("Complete") && !Shown("Minigame") && !Shown("Update"));

		// The Complete overlay's animation lasts one second. After 1.1 s Linked has taken its
		// place.
		Frames(1.1f);
		Assert.True(Shown("Linked"));
		Assert.False(Shown("Complete"));
		Frames(3f);
		Assert.Equal(1, _completed);
	}

	[Fact]
	public void TheUpdateHandsTheRobotTheNewFirmwareSoItsNextConnectionNeedsNoUpdate()
	{
		SimulatedRobot.FirmwareVersion = "0.9";
		Start();
		int updates = 0;
		_sceneFirmware.FirmwareUpdateStarted += (sender, e) => updates++;
		// Received returns what the robot was sent during the 6 s. The update writes version 1.0
		// to the robot.
		Assert.Contains("robot <- firmware 1.0", Received(() => Frames(6f)));

		SimulatedRobot.Sleep();
		// The reconnection after Sleep finds firmware 1.0, so FirmwareUpdateStarted is not raised
		// a second time.
		Frames(3f);
		Assert.Single(RobotProvider.Instance.ConnectedRobots);
		Assert.Equal(1, updates);
	}

	[Fact]
	public void TheMockInjectorInitializesAConnectionWithoutTheRobot()
	{
		Start();
		GameObject go = new GameObject("Mocks");
		// The object stays inactive while Add sets the fields. Unity runs the added components'
		// Awake and OnEnable only at SetActive(true), after every reference is in place.
		go.SetActive(false);
		LoggingAckReporterBehaviour acks = go.AddComponent<LoggingAckReporterBehaviour>();
		MockConnectionInjectorBehaviour injector = Add<MockConnectionInjectorBehaviour>(go, "_driveable", go.AddComponent<LoggingDriveableBehaviour>(), "_lEDHandler", go.AddComponent<LoggingLEDHandlerBehaviour>(),
			"_ackReporter", acks, "_ovalMessenger", Add<LoggingOvalMessengerBehaviour>(go, "_ackReporter", acks), "_powerMonitor", go.AddComponent<AutoResponsePowerStateMonitorBehaviour>());
		go.SetActive(true);
		Frames(0.1f);

		// No robot connects in this test. The injected logging components alone make the singleton
		// initialized, and its OvalControl is the injector's messenger.
		injector.InjectConnection();
		Assert.True(_control.IsInitialized);
		Assert.Same(injector.OvalMessenger, _control.OvalControl);
		Assert.True(Shown("Linked"));
	}

	/// <summary>
	/// As the advanced settings' force button does: lock, then update through the scene's updater.
	/// </summary>
	[Fact]
	public void AForcedUpdateShowsTheUpdateAndKeepsTheOrientationLockedUntilTheConnectionIsInitializedAgain()
	{
		Start();
		Frames(6f);
		int initialized = 0;
		// Counts Initialized raisings from this point on, so only the reinitialization after the
		// forced update is counted.
		_control.Initialized += (sender, e) => initialized++;
		_lock.LockOrientation();
		_sceneFirmware.ForceFirmwareUpdate();
		Frames(2f);
		Assert.True(Shown("Update") && Shown("Background"));
		Assert.True(DeviceOrientationBehaviour.Instance.IsForceLocked);

		// Within 3.5 s of forcing the update, the connection is initialized once more and the
		// force lock is released.
		Frames(1.5f);
		Assert.Equal(1, initialized);
		Assert.False(DeviceOrientationBehaviour.Instance.IsForceLocked);
		Assert.True(Shown("Complete"));
		Frames(1.1f);
		Assert.True(Shown("Linked"));
	}

	[Fact]
	public void DrivingTheMinigameAvatarIntoAFlagScoresItsPointsAndPlaysTheSound()
	{
		Collector collector = null;
		UILabel score = null;
		AudioClip flagSound = Clip("flag", 0.1f);
		Load(() =>
		{
			UI("UI");
			GameObject stick = new GameObject("Joystick");
			// The joystick's box is 200 units wide, and the press and drag below land on it. The
			// drag moves the touch 80 pixels along y.
			stick.transform.position = new Vector3(500f, -250f, 0f);
			stick.AddComponent<BoxCollider>().size = new Vector3(200f, 200f, 1f);
			GameObject puck = new GameObject("Puck");
			puck.transform.parent = stick.transform;
			JoystickTouch joystick = Add<JoystickTouch>(stick, "_dragBehaviour", stick.AddComponent<DragTouchBehaviour>(), "_puckObject", puck.transform, "_wheelRadius", 100f, "_puckRadius", 20f);

			GameObject floor = new GameObject("Floor");
			floor.transform.position = new Vector3(0f, -300f, 0f);
			BoxCollider floorBox = floor.AddComponent<BoxCollider>();
			floorBox.size = new Vector3(Screen.width, 120f, 1f);
			floorBox.enabled = false;
			PlayArea area = Add<PlayArea>(new GameObject("Area"), "m_bottomCollider", floorBox);
			GameObject flag = EngineHost.NewPrefab("Flag");
			Add<Collectable>(flag, "m_points", 5);
			Box(flag);
			// As big as the play area, so each flag comes at its centre, (0, 60).
			flag.AddComponent<SpriteRenderer>().sprite = Sprite.Create(null, new Rect(0f, 0f, Screen.width, 600f), Vector2.zero);
			// The spawner is given the flag's Collectable, worth 5 points, as its prefab and the
			// area it spawns into.
			CollectableSpawning spawner = Add<CollectableSpawning>(area.gameObject, "m_collectablePrefab", flag.GetComponent<Collectable>(), "m_playArea", area);

			GameObject avatar = new GameObject("Avatar");
			Add<JoystickDrivenAvatar>(avatar, "m_joystick", joystick, "m_acceleration", 600f);
			collector = avatar.AddComponent<Collector>();
			Box(avatar);
			// The minigame starts the avatar at (0, -200), below a flag centred at (0, 60). The
			// avatar is driven there by the joystick with acceleration 600.
			Add<DrivingMinigameStarterBehaviour>(avatar, "_startingLocation", new Vector2(0f, -200f), "_ollieTransform", avatar.transform, "_collectableSpawner", spawner, "_collector", collector);
			score = new GameObject("Score").AddComponent<UILabel>();
			score.text = "Flags: {0}";
			Add<ScoreLabel>(score.gameObject, "m_collector", collector);
			Add<PlaySoundOnFlagGrab>(score.gameObject, "m_collector", collector, "m_flagSound", flagSound);
		});
		int flagSounds = 0;
		// Counts only plays of the flag clip. Other clips add 0.
		System.Action<AudioSource, AudioClip> played = (source, clip) => flagSounds += clip == flagSound ? 1 : 0;
		AudioSource.Played += played;
		Frames(0.2f);
		// Plays during the first 0.2 s are discarded, so only plays caused by the drag are
		// counted.
		flagSounds = 0;
		Assert.Equal("Flags: 0", score.text);

		UICamera.Press(new Vector2(1140f, 110f));
		UICamera.Drag(new Vector2(1140f, 190f));
		Frames(1.5f);
		UICamera.Release();
		AudioSource.Played -= played;
		Assert.True(collector.Score >= 5);
		Assert.Equal("Flags: " + collector.Score, score.text);
		// Each flag is worth 5 points, so the number of flag sounds equals Score / 5. For example,
		// a score of 10 means 2 sounds.
		Assert.Equal(collector.Score / 5, flagSounds);
	}

	/// <summary>
	/// A 2-D collider 40 units square.
	/// </summary>
	static void Box(GameObject go)
	{
		// The fifth point repeats the first, which closes the outline into four edges.
		go.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-20f, -20f), new Vector2(20f, -20f), new Vector2(20f, 20f), new Vector2(-20f, 20f), new Vector2(-20f, -20f) };
	}
}
