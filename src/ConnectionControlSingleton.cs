/*
 * Persistent singleton that turns a connected robot into the control objects the rest of the app
 * drives it through. On a connection report it stores the robot and saves its name, its colon-free
 * serial number and its darkside flag to settings. When firmware is reported good, it either runs
 * oval initialization first or goes straight to InitializeNewConnection. That method wires the
 * message queue, drive strategy, movement controller and sensor objects, sets persistent option
 * flags and raises Initialized. Backgrounding puts the robot to sleep, unsubscribes the connection
 * and firmware handlers and drops per-connection state; returning from background recreates what
 * was dropped and subscribes again.
 */
using Connection;
using Connection.AppLifecycleMonitor;
using Drive;
using FirmwareUpdating;
using Oval;
using SpheroUnityPlugin;
using SpheroUnityPlugin.AsyncMessages;
using SpheroUnityPlugin.Internal.Control;
using SpheroUnityPlugin.Internal.OptionFlags;
using SpheroUnityPlugin.Language;
using System;
using UnityEngine;

public class ConnectionControlSingleton : SingletonBehaviour<ConnectionControlSingleton>, IConnectionInitializationMonitor
{
	[SerializeField]
	private OvalInitializerBehaviour _ovalInitializationBehaviour;

	[SerializeField]
	private bool _initializeOval = true;

	[SerializeField]
	private ConnectionStateMonitorBehaviour _stateMonitor;

	[SerializeField]
	private AppLifecycleStateMonitorBehaviour _appLifecycle;

	[SerializeField]
	private FirmwareUpdaterBehaviour _firmwareBehaviour;

	private SettingsController _settingsController;

	private AnalyticsControl _analyticControl;

	private Ollie _ollie;

	/// <summary>
	/// Created with the object and reused across connections. TearDownStaleReferences nulls the
	/// queue, and HandleUnBackgrounded recreates it.
	/// </summary>
	private OvalDriveStrategy _strategy = new OvalDriveStrategy();

	private OvalMessageQueue _messageQueue = new OvalMessageQueue();

	private IGyroNotifier _gyroNotifier;

	private IDriveable _driveable;

	private IOvalControl _ovalControl;

	private IPowerStateMonitor _powerMonitor;

	private IOvalInitializer _ovalInitializer;

	private MacroControl _macroControl;

	public bool IsDarkside
	{
		get
		{
			// With no robot stored, for example right after backgrounding cleared it, the flag
			// saved from the last connection is returned.
			return _ollie == null ? _settingsController.PreviouslyConnectedRobotWasDarkside : _ollie.IsDarkside;
		}
	}

	public OvalMessageQueue MessageQueue
	{
		get
		{
			return _messageQueue;
		}
	}

	/// <summary>
	/// The firmware behaviour serves both as the updater and as the update monitor.
	/// </summary>
	public IFirmwareUpdater ForceFirmwareUpdater
	{
		get
		{
			return this._firmwareBehaviour;
		}
	}

	public IFirmwareUpdateMonitor FirmwareUpdateMonitor
	{
		get
		{
			return this._firmwareBehaviour;
		}
	}

	public IConnectionStateMonitor ConnectionStateMonitor
	{
		get
		{
			return _stateMonitor;
		}
	}

	public IGyroNotifier GyroNotifier
	{
		get
		{
			return _gyroNotifier;
		}
	}

	public IDriveable Driveable
	{
		get
		{
			return _driveable;
		}
	}

	public IOvalControl OvalControl
	{
		get
		{
			return _ovalControl;
		}
	}

	public IPowerStateMonitor PowerMonitor
	{
		get
		{
			return _powerMonitor;
		}
	}

	public IOvalInitializer OvalInitializer
	{
		get
		{
			return _ovalInitializer;
		}
	}

	public MacroControl MacroControl
	{
		get
		{
			return _macroControl;
		}
	}

	public MovementController MovementControl { get; private set; }

	public bool IsInitialized { get; private set; }

	public event EventHandler<ConnectionInitializedEventArgs> Initialized;

	public override void Awake()
	{
		base.Awake();
		// Survives scene loads, so the subscriptions made below last across scenes.
		UnityEngine.Object.DontDestroyOnLoad(this);
		// The settings and analytics singletons are fetched before any handler that uses them can
		// be subscribed.
		_settingsController = LazySingletonBehaviour<SettingsController>.Instance;
		_analyticControl = LazySingletonBehaviour<AnalyticsControl>.Instance;
		RegisterFirmwareBehaviour();
		RegisterStateMonitor();
		RegisterLifecycleMonitor();
	}

	private void RegisterFirmwareBehaviour()
	{
		_firmwareBehaviour.FirmwareIsGood += HandleFirmwareIsGood;
	}

	private void RegisterStateMonitor()
	{
		_stateMonitor.RobotConnected += HandleRobotConnected;
	}

	private void RegisterLifecycleMonitor()
	{
		_appLifecycle.Backgrounded += HandleBackgrounded;
		_appLifecycle.UnBackgrounded += HandleUnBackgrounded;
	}

	private void HandleRobotConnected(object sender, RobotConnectionEventArgs e)
	{
		_ollie = e.Ollie;
		_settingsController.OllieId = _ollie.Name;
		// Colons are stripped, so a colon-separated serial is stored as one unbroken string.
		_settingsController.OllieUUID = _ollie.SerialNumber.Replace(":", string.Empty);
		_settingsController.PreviouslyConnectedRobotWasDarkside = _ollie.IsDarkside;
		_analyticControl.GotUniqueUserID(_ollie.Identifier);
	}

	private void HandleFirmwareIsGood(object sender, FirmwareIsGoodEventArgs e)
	{
		// A firmware-good report that arrives with no robot stored is ignored.
		if (!(_ollie == null))
		{
			if (_initializeOval)
			{
				// On this path, Initialized is raised only after the oval initializer reports
				// completion.
				SetupOvalInitializer();
			}
			else
			{
				InitializeNewConnection();
			}
		}
	}

	private void SetupOvalInitializer()
	{
		_ovalInitializer = new OvalInitializer(_settingsController, _ollie.OvalControl);
		_ovalInitializationBehaviour.OvalInitializer = _ovalInitializer;
		_ovalInitializationBehaviour.OvalInitialized += HandleOvalInitialized;
		_ovalInitializationBehaviour.InitializeOval();
	}

	private void HandleOvalInitialized(IRobot robot)
	{
		// One-shot handler: it is removed before continuing, and SetupOvalInitializer adds it
		// again for the next connection.
		_ovalInitializationBehaviour.OvalInitialized -= HandleOvalInitialized;
		InitializeNewConnection();
	}

	private void InitializeNewConnection()
	{
		if (!(_ollie == null))
		{
			_macroControl = _ollie.MacroControl;
			_ollie.OvalControl.UseApiResponses = true;
			// The robot itself is passed as both the LED handler and the radio-ack notifier, and
			// its configuration control as the power monitor.
			InitializeNewConnection(_ollie.DriveControl, _ollie, _ollie, _ollie.OvalControl, _ollie.ConfigurationControl);
		}
	}

	public void InitializeNewConnection(IDriveable drivable, ILEDHandler ledHandler, IRadioAckNotifier ackReporter, IOvalControl messenger, IPowerStateMonitor powerMonitor)
	{
		// The queue is configured before the strategy takes it. IsInitialized is set before
		// Initialized fires, so handlers that check it see true.
		ConfigureMessageQueue(ackReporter, messenger);
		ConfigureOvalDriveStrategy(drivable, ledHandler, _messageQueue);
		MovementControl = GetNewMovementController();
		// The gyro notifier comes from the stored robot, not from the arguments, and is null when
		// no robot is stored.
		_gyroNotifier = GetGyroNotifier();
		_driveable = drivable;
		_ovalControl = messenger;
		_powerMonitor = powerMonitor;
		SetOlliePersistentOptionFlags();
		IsInitialized = true;
		if (this.Initialized != null)
		{
			this.Initialized(this, new ConnectionInitializedEventArgs
			{
				IsDarkside = IsDarkside,
				MovementController = MovementControl,
				MessageQueue = _messageQueue,
				OvalControl = _ovalControl,
				PowerMonitor = _powerMonitor,
				Driveable = _driveable,
				GyroNotifier = _gyroNotifier,
				MacroControl = _macroControl,
				OvalInitializer = _ovalInitializer,
				Ollie = _ollie
			});
		}
	}

	private void RegisterDiagnosticsResponse()
	{
		if (_ollie != null)
		{
			AsyncMessageFactory.RegisterAsyncMessageType(AsyncMessage.AsyncId.Diagnostics, typeof(L1DiagnosticsMessage));
		}
	}

	private IGyroNotifier GetGyroNotifier()
	{
		return (!(_ollie == null)) ? _ollie.SensorControl : null;
	}

	private MovementController GetNewMovementController()
	{
		// Each connection gets a fresh controller whose handling and acceleration come from saved
		// settings, with Switch starting off.
		AutoHeadingAdjuster adjuster = new AutoHeadingAdjuster(_settingsController, new UnityGyro());
		MovementController movementController = new MovementController(_strategy, adjuster, 0.1f);
		movementController.SettingsController = _settingsController;
		movementController.SetHandling(_settingsController.HandlingScale);
		movementController.SetAcceleration(_settingsController.AccelerationScale);
		movementController.Switch = false;
		return movementController;
	}

	private void SetOlliePersistentOptionFlags()
	{
		if (_ollie != null)
		{
			((OptionFlagBank)_ollie.ConfigurationControl.CurrentPersistentOptionFlags).SetFlag(1u, false);
			((OptionFlagBank)_ollie.ConfigurationControl.CurrentPersistentOptionFlags).SetFlag(256u, true);
			// Both flag edits are written back in this single save.
			_ollie.ConfigurationControl.SavePersistentOptionFlags();
		}
	}

	private void ConfigureMessageQueue(IRadioAckNotifier ackReporter, IOvalControl messenger)
	{
		_messageQueue.OvalControl = messenger;
		_messageQueue.RadioAckReporter = ackReporter;
		// The queue is enabled only when oval initialization is switched on.
		_messageQueue.Enabled = _initializeOval;
	}

	private void ConfigureOvalDriveStrategy(IDriveable drivable, ILEDHandler ledHandler, OvalMessageQueue messageQueue)
	{
		_strategy.Driveable = drivable;
		_strategy.LEDHandler = ledHandler;
		_strategy.OvalMessageQueue = messageQueue;
	}

	private void HandleUnBackgrounded(object sender, System.EventArgs e)
	{
		// Rebuilds what backgrounding dropped. The connection and firmware handlers are subscribed
		// again because ResetApplicationState removed them.
		if (_strategy == null)
		{
			_strategy = new OvalDriveStrategy();
		}
		if (_messageQueue == null)
		{
			_messageQueue = new OvalMessageQueue();
		}
		RegisterStateMonitor();
		RegisterFirmwareBehaviour();
	}

	private void HandleBackgrounded(object sender, System.EventArgs e)
	{
		// The robot is put to sleep while it is still referenced, since the reset that follows
		// clears it.
		SleepRobot();
		ResetApplicationState();
	}

	private void SleepRobot()
	{
		if (_ollie != null)
		{
			_ollie.Sleep();
		}
	}

	private void ResetApplicationState()
	{
		UnregisterListeners();
		TearDownStaleReferences();
	}

	public override void OnDestroy()
	{
		UnregisterListeners();
		// The lifecycle handlers are removed only here, not on backgrounding, so the singleton
		// still hears the return from background.
		if (_appLifecycle != null)
		{
			_appLifecycle.Backgrounded -= HandleBackgrounded;
			_appLifecycle.UnBackgrounded -= HandleUnBackgrounded;
		}
		base.OnDestroy();
	}

	private void TearDownStaleReferences()
	{
		_ollie = null;
		MovementControl = null;
		// Scene relays started before the next connection wait for it instead of relaying these nulls.
		IsInitialized = false;
		if (_messageQueue != null)
		{
			// The queue is cleared and dismissed before the reference is dropped.
			_messageQueue.ClearUnqueuedOval();
			_messageQueue.Dismiss();
			_messageQueue = null;
		}
	}

	/// <summary>
	/// Leaves the lifecycle subscriptions in place so backgrounding can be undone.
	/// </summary>
	private void UnregisterListeners()
	{
		if (_stateMonitor != null)
		{
			_stateMonitor.RobotConnected -= HandleRobotConnected;
		}
		if (_firmwareBehaviour != null)
		{
			_firmwareBehaviour.FirmwareIsGood -= HandleFirmwareIsGood;
		}
	}
}
