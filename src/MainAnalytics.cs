/*
 * Listens to trick, aim, gesture, drive, connection, power, Bluetooth, idle-animation and
 * firmware-update events and turns them into analytics events sent through AnalyticsControl. Start
 * attaches handlers to each source that is present and OnDestroy detaches the same set, so the two
 * lists must stay in step. Handlers share state flags such as connected, connecting, aim needed,
 * low battery, robot available, driving and firmware updating, which later payloads read.
 * RecordBackgroundEvent reports these flags as a session end and clears several of them. Timed
 * events are opened with Log(name, true) and closed by EndTimedEvent under the same name. Launch
 * and first-run counters persist across launches in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using Drive;
using Tricks;
using System;
using Connection;
using SpheroUnityPlugin;
using System.Collections.Generic;
using IdleAnimations.Behaviours;
using SpheroUnityPlugin.Utils;
using FirmwareUpdating;
using SpheroUnityPlugin.Internal;

public class MainAnalytics : MonoBehaviour {
    private AnalyticsControl Analytics;
    [SerializeField]
    private TrickControlBehaviour m_trickControl;
    private DeviceOrientationBehaviour m_orientation;
    [SerializeField]
    private AimNeededNotificationBehaviour m_aimNeededBehaviour;
    [SerializeField]
    private AimOllieOneTouchBehaviour m_aimBehaviour;
    [SerializeField]
    private GestureAreaBehaviour m_gestureAreaBehaviour;
    [SerializeField]
    private ConnectionStateMonitorBehaviour m_connectionState;
    [SerializeField]
    private BluetoothStateMonitorBehaviour m_bluetoothState;
    [SerializeField]
    private PowerStateMonitorBehaviour m_powerState;
    [SerializeField]
    private ConnectionControlBehaviour m_connectionControl;
    [SerializeField]
    private JoystickTouch m_joystickTouch;
    [SerializeField]
    private DriveRobotWithJoystickBehaviour m_driveRobotWithJoystick;
    [SerializeField]
    private IdleAnimationControlBehaviour _idleController;
    private IFirmwareUpdateMonitor _updateFirmwareBehaviour;

    /// <summary>
    /// True while the "DrivingDisoriented" timed event is open; it is set on a drive update while
    /// aim is needed and cleared when the drive ends.
    /// </summary>
    private bool m_drivingDisoriented;
    /// <summary>
    /// Records whether aim was already needed when a drive began; HandleDriveEnded reads it and
    /// then resets it.
    /// </summary>
    private bool m_startedDrivingDisoriented;
    /// <summary>
    /// Time the last idle animation finished; it stays default(DateTime) until one ends, so
    /// SecondsSinceLastIdle then counts from year 1.
    /// </summary>
    private DateTime _lastIdleTime;
    /// <summary>
    /// Cached joystick drive strategy; a non-null value means its drive events are already
    /// subscribed.
    /// </summary>
    private OvalDriveStrategy m_driveStrategy;

    private bool m_connected;
    private bool m_lowBattery;
    private bool m_aimNeeded;
    private bool m_robotAvailable;
    private bool m_driving;
    /// <summary>
    /// Starts true, so the flag reads enabled until the first Bluetooth state change arrives.
    /// </summary>
    private bool m_bluetoothEnabled = true;
    private int m_maxSpeed;
    /// <summary>
    /// m_speeds and m_timestamps are parallel samples of one drive: each drive update adds one
    /// entry to both, and HandleDriveEnded adds a closing timestamp, so timestamps holds one more
    /// entry than speeds.
    /// </summary>
    private List<int> m_speeds = new List<int>();
    private List<float> m_timestamps = new List<float>();
    private bool m_connecting;
    private bool m_firmwareUpdating;
    

    private const string LaunchesKey = "AnalyticsLaunches";
    private const string FirstRunKey = "AnalyticsFirstRun";
    /// <summary>
    /// Counts app launches since the last successful connection and stores the count in
    /// PlayerPrefs; the getter writes 0 when the key is missing. Start increments it and Connected
    /// resets it to 0.
    /// </summary>
    private int LaunchesSinceLastConnect {
        get{
            if (!PlayerPrefs.HasKey(LaunchesKey))
            {
                PlayerPrefs.SetInt(LaunchesKey, 0);
            }
            return PlayerPrefs.GetInt(LaunchesKey, 0);
        }
        set{
            PlayerPrefs.SetInt(LaunchesKey, value);
        }
    }
    
    /// <summary>
    /// Persisted flag stored as 1 or 0. A missing key is written as 1, so a fresh install reads
    /// true until the first connection sets it false.
    /// </summary>
    private bool FirstRun
    {
        get
        {
            if (!PlayerPrefs.HasKey(FirstRunKey))
            {
                PlayerPrefs.SetInt(FirstRunKey, 1);
            }
            return PlayerPrefs.GetInt(FirstRunKey, 1) != 0;
        }
        set
        {
            int val = 0;
            if (value)
                val = 1;

            PlayerPrefs.SetInt(FirstRunKey, val);
        }
    }
    
    /// <summary>
    /// These Yes/No properties turn the state flags into the string values placed in analytics
    /// payloads.
    /// </summary>
    private string IsConnected {
        get{
            if (m_connected)
                return "Yes";
            return "No";
        }
    }

    private string IsBatteryLow
    {
        get
        {
            if (m_lowBattery)
                return "Yes";
            return "No";
        }
    }

    private string AimNeeded
    {
        get
        {
            if (m_aimNeeded)
                return "Yes";
            return "No";
        }
    }

    private string IsRobotAvailable {
        get {
            if (m_robotAvailable)
                return "Yes";
            return "No";
        }
    }

    private string IsBluetoothEnabled {
        get {
            if (m_bluetoothEnabled)
                return "Yes";
            return "No";
        }
    }
    

    //Initializing components
	void Start () {
        m_aimNeeded = false;
        // Incremented once per launch, so a value of 0 inside Connected means this launch has
        // already connected once.
        LaunchesSinceLastConnect++;


        Analytics = LazySingletonBehaviour<AnalyticsControl>.Instance;
        m_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;

        if (m_trickControl != null)
        {
            m_trickControl.TrickOccured += HandleTrickOccured;
            m_trickControl.TrickStarted += HandleTrickStarted;
        }

        if (m_aimNeededBehaviour != null)
            m_aimNeededBehaviour.GyroLimitExceeded += HandleGyroLimitExceeded;

        if (m_aimBehaviour != null)
        {
            m_aimBehaviour.AimStarted += HandleAimStarted;
            m_aimBehaviour.AimEnded += HandleAimEnded;
        }

        if (m_gestureAreaBehaviour != null)
        {
            m_gestureAreaBehaviour.GestureBehaviourEnded += HandleGestureBehaviourEnded;
        }

        if (m_connectionState != null)
        {
            m_connectionState.RobotConnecting += HandleRobotConnecting;
            m_connectionState.RobotDisconnected += HandleRobotDisconnected;
            m_connectionState.SignalStrengthUpdated += HandleSignalStrengthUpdated;
            
        }
        if (m_powerState != null)
        {
            m_powerState.BatteryVoltageIsLow += HandleBatteryVoltageIsLow;
            m_powerState.BatteryVoltageIsCritical += HandleBatteryVoltageIsCritical;
        }

        if (m_bluetoothState != null)
        {
            m_bluetoothState.BluetoothStateChanged += HandleBluetoothStateChanged;
        }

        if (m_connectionControl != null)
        {
            m_connectionControl.Initialized += HandleInitialized;
        }

        if (_idleController != null)
        {
            _idleController.IdleAnimationEnded += HandleIdleAnimationEnded;
        }

        // The native bridge's background notification is hooked only outside the editor; OnDestroy
        // uses the same condition when detaching.
        if (!UnityEngine.Application.isEditor)
        {
            LazySingletonBehaviour<SpheroBridgeBehaviour>.Instance.ApplicationBackgroundStateChanged += SpheroBridgeBehaviour_Instance_ApplicationBackgroundStateChanged;
        }

        // The firmware monitor comes from the connection singleton rather than a serialized field,
        // so it may be null and each use is guarded.
        _updateFirmwareBehaviour = SingletonBehaviour<ConnectionControlSingleton>.Instance.FirmwareUpdateMonitor;
        if (_updateFirmwareBehaviour != null)
        {
            _updateFirmwareBehaviour.FirmwareUpdateStarted += HandleRobotFirmwareStartedUpdate;
            _updateFirmwareBehaviour.FirmwareUpdateError += HandleFirmwareUpdateError;
            _updateFirmwareBehaviour.FirmwareUpdateProgressChanged += HandleFirmwareUpdateProgressChanged;
            _updateFirmwareBehaviour.FirmwareIsGood += HandleFirmwareIsGood;
        }

        // First attempt to hook the drive strategy; Connected tries again in case the joystick's
        // strategy was not available yet.
        ConnectDriveStrategy();
	}

    /// <summary>
    /// Only the move into the background records a session end; returning to the foreground is
    /// ignored.
    /// </summary>
    void SpheroBridgeBehaviour_Instance_ApplicationBackgroundStateChanged(bool backgrounded)
    {
        if (backgrounded)
            RecordBackgroundEvent();
    }

    void HandleIdleAnimationEnded(object sender, EventArgs e)
    {
        _lastIdleTime = DateTime.Now;
    }

    /// <summary>
    /// Hooks drive events only when the joystick's strategy is an OvalDriveStrategy. The early
    /// return on a cached strategy stops repeated calls from Start and Connected from subscribing
    /// twice.
    /// </summary>
    void ConnectDriveStrategy()
    {
        if (m_driveStrategy != null)
            return;

        if (m_driveRobotWithJoystick != null && m_driveRobotWithJoystick.JoystickController != null && m_driveRobotWithJoystick.JoystickController.DriveStrategy != null)
        {
            IDriveStrategy driveStrategy = m_driveRobotWithJoystick.JoystickController.DriveStrategy;
            if (driveStrategy is OvalDriveStrategy)
                m_driveStrategy = (OvalDriveStrategy)driveStrategy;
        }

        if (m_driveStrategy != null)
        {
            m_driveStrategy.DriveStarted += HandleDriveStarted;
            m_driveStrategy.DriveEnded += HandleDriveEnded;
        }
    }

    /// <summary>
    /// Computes a time-weighted average speed: each sample's speed is weighted by the time until
    /// the next sample, and the closing timestamp added here ends the last interval. For example,
    /// speeds 100 and 200 sampled at 1.0 s and 2.0 s with an end at 4.0 s get weights 1.0 and 2.0,
    /// giving (100 + 400) / 3 ≈ 166.7, which is reported as 166.
    /// </summary>
    void HandleDriveEnded(object sender, DriveUpdateEventArgs e)
    {
        float timestamp = Time.time;
        m_timestamps.Add(Time.time);
        float weightedAverage = 0f;
        float totalDuration = 0f;
        for (int index = 0; index < m_speeds.Count; ++index)
        {
            float currentSpeed = m_speeds[index];
            float currentDuration = m_timestamps[index + 1] - m_timestamps[index];
            weightedAverage += currentSpeed * currentDuration;
            totalDuration += currentDuration;
        }
        float average = weightedAverage / totalDuration;
        // The int cast truncates rather than rounds.
        int averageInt = (int)average;
        Dictionary<string, string> info = new Dictionary<string, string>();
        // AimNeeded is read before any reset, so the payload reflects the aim state at the end of
        // the drive.
        info.Add("WasDisoriented", AimNeeded);
        info.Add("DrivingStartedDisoriented", m_startedDrivingDisoriented ? "YES" : "NO");
        m_startedDrivingDisoriented = false;
        info.Add("Orientation", m_orientation.OrientationString);
        info.Add("AverageSpeed", averageInt.ToString());
        info.Add("TopSpeed", m_maxSpeed.ToString());
        Analytics.EndTimedEvent("Driving", info);
        // Samples and top speed are cleared so the next drive starts a fresh average.
        m_speeds.Clear();
        m_timestamps.Clear();
        m_maxSpeed = 0;

        m_driving = false;

        // Closes the disorientation event only if a drive update opened it.
        if (m_drivingDisoriented)
        {
            Analytics.EndTimedEvent("DrivingDisoriented");
            m_drivingDisoriented = false;
        }
    }

    /// <summary>
    /// Runs on every drive update, not once per drive. The m_driving guard opens the "Driving"
    /// event on the first call, while every call appends a speed sample.
    /// </summary>
    void HandleDriveStarted(object sender, DriveUpdateEventArgs e)
    {
        if (!m_driving)
        {
            m_driving = true;
            Analytics.Log("Driving", true);
            if (m_aimNeeded)
            {
                m_startedDrivingDisoriented = true;
            }
        }
        // Speed is clamped to -255..255 and stored as a magnitude, so 300 becomes 255 and -300
        // also becomes 255.
        int speed = e.Speed;
        if (speed > 255)
            speed = 255;
        if (speed < -255)
            speed = -255;
        int positiveSpeed = Math.Abs(speed);
        m_speeds.Add(positiveSpeed);
        m_timestamps.Add(Time.time);
        if (positiveSpeed > m_maxSpeed)
            m_maxSpeed = positiveSpeed;

        // Opens "DrivingDisoriented" at most once per drive, on the first update that arrives
        // while aim is needed, even if aim became needed partway through the drive.
        if (m_aimNeeded && m_drivingDisoriented == false)
        {
            Analytics.Log("DrivingDisoriented", true);
            m_drivingDisoriented = true;
        }
    }

    /// <summary>
    /// Any signal strength report marks a robot as nearby; RecordBackgroundEvent reads this flag
    /// and clears it.
    /// </summary>
    void HandleSignalStrengthUpdated(object sender, SignalStrengthEventArgs e)
    {
        m_robotAvailable = true;
    }

    void HandleGestureBehaviourEnded(object sender, GestureBehaviourEventArgs e)
    {

        // Reports the gesture by the name of its SoundType enum value.
        string gestureName = Enum.GetName(typeof(SoundType), e.GestureRunnableBehaviour.SoundType);
        Dictionary<string, string> info = new Dictionary<string, string>();
        info.Add("Type", gestureName);
        Analytics.Log("GesturePerformed", info, false);
    }

    /// <summary>
    /// Aiming closes the "Disoriented" event opened by HandleGyroLimitExceeded and opens "Aim".
    /// </summary>
    void HandleAimStarted(object sender, AimEventArgs e)
    {
        Analytics.EndTimedEvent("Disoriented");
        Analytics.Log("Aim", true);
    }

    /// <summary>
    /// WasDisoriented is captured before m_aimNeeded is cleared; swapping these steps would always
    /// report No.
    /// </summary>
    void HandleAimEnded(object sender, AimEventArgs e)
    {
        Dictionary<string, string> info = new Dictionary<string, string>();
        info.Add("WasDisoriented", AimNeeded);
        Analytics.EndTimedEvent("Aim", info);
        m_aimNeeded = false;
    }

    void HandleGyroLimitExceeded(object sender, GyroLimitExceededEventArgs e)
    {
        // Marks aim as needed; later drive, trick and session payloads report this flag.
        m_aimNeeded = true;
        Analytics.Log("Disoriented", true);
    }

    void HandleTrickOccured(object sender, TrickEventArgs e)
    {
        // Drift tricks are timed: HandleTrickStarted opens "DriftTrick" and completion closes it.
        // Other trick types are logged once with their details.
        if (e.Trick.Type == Trick.TrickType.Drift)
        {
            Analytics.EndTimedEvent("DriftTrick");
        }
        else
        {
            Dictionary<string, string> info = new Dictionary<string, string>();
            string trickName = e.Trick.Name;
            string trickType = "ground";
            if (e.Trick.Type == Trick.TrickType.Aerial)
            {
                trickType = "aerial";
                // AirTime is added only for aerial tricks, formatted to one decimal, so 1.26
                // becomes "1.3".
                info.Add("AirTime", e.Trick.AirTime.ToString("0.0"));
            }
            string stalled = "No";
            if (e.Trick.Stalled)
                stalled = "Yes";
            string switched = "No";
            if (e.Trick.Switched)
                switched = "Yes";

            info.Add("Switched", switched);
            info.Add("Stalled", stalled);
            // Angles are rounded to whole numbers, so 12.6 becomes "13".
            info.Add("Pitch", e.Trick.Pitch.ToString("0"));
            info.Add("Roll", e.Trick.Roll.ToString("0"));
            info.Add("Yaw", e.Trick.Yaw.ToString("0"));
            info.Add("TrickName", trickName);
            info.Add("Type", trickType);
            info.Add("Orientation", m_orientation.OrientationString);
            info.Add("WasDisoriented", AimNeeded);

            Analytics.Log("TrickPerformed", info, false);
        }
    }

    void HandleTrickStarted(object sender, TrickEventArgs e)
    {
        if (e.Trick.Type == Trick.TrickType.Drift)
        {
            Analytics.Log("DriftTrick", true);
        }
    }

    void Update () {
	
	}

    void OnApplicationPause(bool pause)
    {
        // On iPhone players only the bridge's background notification records the session end; on
        // other platforms pausing also records it here.
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
            return;

        if (pause)
        {
            RecordBackgroundEvent();
        }
    }

    /// <summary>
    /// Sends a session-end snapshot of the shared flags and stops any pending connection timeout.
    /// It then clears the robot-available, connected, aim and battery flags, so the next session
    /// starts with them unset.
    /// </summary>
    void RecordBackgroundEvent()
    {
        // A session that saw no signal strength report also logs "NoRobotNearby".
        if (m_robotAvailable == false)
            Analytics.Log("NoRobotNearby", false);

        //Send the session end event
        Dictionary<string, string> info = new Dictionary<string, string>();
        info.Add("WasDisoriented", AimNeeded);
        info.Add("LowBattery", IsBatteryLow);
        info.Add("RobotConnected", IsConnected);
        info.Add("RobotAvailable", IsRobotAvailable);

        string firmwareUpdating = "No";
        if (m_firmwareUpdating)
            firmwareUpdating = "Yes";

        info.Add("FirmwareUpdating", firmwareUpdating);

        TimeSpan timeSinceLastIdle = DateTime.Now.Subtract(_lastIdleTime);
        info.Add("SecondsSinceLastIdle", timeSinceLastIdle.TotalSeconds.ToString());

        string isConnecting = "No";
        if (m_connecting)
            isConnecting = "Yes";
        info.Add("Connecting", isConnecting);
        // Stops the 15-second connection check so it cannot log a timeout after the session has
        // ended.
        StopConnectionTimeout();
        Analytics.Log("SessionEnd", info, false);

        m_robotAvailable = false;
        m_connected = false;
        m_aimNeeded = false;
        m_lowBattery = false;
    }

    /// <summary>
    /// Detaches every handler attached in Start and ConnectDriveStrategy, using the same null
    /// checks.
    /// </summary>
    void OnDestroy()
    {
        if (m_trickControl != null)
        {
            m_trickControl.TrickOccured -= HandleTrickOccured;
            m_trickControl.TrickStarted -= HandleTrickStarted;
        }

        if (m_aimNeededBehaviour != null)
            m_aimNeededBehaviour.GyroLimitExceeded -= HandleGyroLimitExceeded;

        if (m_aimBehaviour != null)
        {
            m_aimBehaviour.AimStarted -= HandleAimStarted;
            m_aimBehaviour.AimEnded -= HandleAimEnded;
        }

        if (m_gestureAreaBehaviour != null)
        {
            m_gestureAreaBehaviour.GestureBehaviourEnded -= HandleGestureBehaviourEnded;
        }

        if (m_connectionState != null)
        {
            m_connectionState.RobotConnecting -= HandleRobotConnecting;
            m_connectionState.RobotDisconnected -= HandleRobotDisconnected;
            m_connectionState.SignalStrengthUpdated -= HandleSignalStrengthUpdated;
        }

        if (_updateFirmwareBehaviour != null)
        {
            _updateFirmwareBehaviour.FirmwareUpdateStarted -= HandleRobotFirmwareStartedUpdate;
            _updateFirmwareBehaviour.FirmwareUpdateError -= HandleFirmwareUpdateError;
            _updateFirmwareBehaviour.FirmwareIsGood -= HandleFirmwareIsGood;
            _updateFirmwareBehaviour.FirmwareUpdateProgressChanged -= HandleFirmwareUpdateProgressChanged;
        }


        if (m_powerState != null)
        {
            m_powerState.BatteryVoltageIsLow -= HandleBatteryVoltageIsLow;
            m_powerState.BatteryVoltageIsCritical -= HandleBatteryVoltageIsCritical;
        }

        if (m_bluetoothState != null)
        {
            m_bluetoothState.BluetoothStateChanged -= HandleBluetoothStateChanged;
        }

        if (m_connectionControl != null)
        {
            m_connectionControl.Initialized -= HandleInitialized;
        }

        if (_idleController != null)
        {
            _idleController.IdleAnimationEnded -= HandleIdleAnimationEnded;
        }

        if (!UnityEngine.Application.isEditor && LazySingletonBehaviour<SpheroBridgeBehaviour>.Instance != null)
        {
            LazySingletonBehaviour<SpheroBridgeBehaviour>.Instance.ApplicationBackgroundStateChanged -= SpheroBridgeBehaviour_Instance_ApplicationBackgroundStateChanged;
        }

        if (m_driveStrategy != null)
        {
            m_driveStrategy.DriveStarted -= HandleDriveStarted;
            m_driveStrategy.DriveEnded -= HandleDriveEnded;
        }
    }

    /// <summary>
    /// Reached through m_connectionControl's Initialized event. m_connecting is cleared before the
    /// guard, so a repeat call still ends the connecting state, while the guard keeps an already
    /// connected robot from being logged twice.
    /// </summary>
    void Connected()
    {
        m_connecting = false;
        if (m_connected)
            return;

        // Zero means a connection already happened during this launch: Start incremented the
        // counter and an earlier Connected reset it.
        if (LaunchesSinceLastConnect == 0)
        {
            Analytics.Log("Reconnect", false);
        }

        if (FirstRun)
        {
            Dictionary<string, string> info = new Dictionary<string, string>();
            // Attempts is the number of launches, this one included, before the first ever
            // connection.
            info.Add("Attempts", LaunchesSinceLastConnect.ToString());
            FirstRun = false;
            Analytics.Log("FirstRunConnect", info, false);
        }

        Dictionary<string, string> firmwareInfo = new Dictionary<string, string>();
        // Robot details are read only from the first connected robot and only outside the editor;
        // in the editor the payload carries just Attempts.
        if(!UnityEngine.Application.isEditor && RobotProvider.Instance.ConnectedRobots.Count  > 0)
        {
            string version = RobotProvider.Instance.ConnectedRobots[0].ConfigurationControl.FirmwareVersion.ToString();
            Ollie ollie = (Ollie)RobotProvider.Instance.ConnectedRobots[0];
            if(ollie.IsDarkside)
            {
                firmwareInfo.Add("Model", "Darkside");
                Analytics.Log("Model-Darkside", false);
            }
            else
            {
                firmwareInfo.Add("Model", "Normal");
                Analytics.Log("Model-Normal", false);
            }
                
            firmwareInfo.Add("FWVersion", version);
        }
        
        firmwareInfo.Add("Attempts", LaunchesSinceLastConnect.ToString());
        Analytics.Log("ConnectSuccess", firmwareInfo, false);


        // Reset only after both payloads have read the count.
        LaunchesSinceLastConnect = 0;
        m_connected = true;
        m_lowBattery = false;
        m_aimNeeded = false;
        
        StopConnectionTimeout();
        // Retries the drive strategy hook, which may not have been available at Start.
        ConnectDriveStrategy();
    }

    private void HandleInitialized(object sender, System.EventArgs e)
    {
        Connected();
    }

    void HandleBatteryVoltageIsCritical(object sender, PowerStateUpdatedEventArgs e)
    {
        m_lowBattery = true;
        Analytics.Log("BatteryCritical", false);
    }

    void HandleBatteryVoltageIsLow(object sender, PowerStateUpdatedEventArgs e)
    {
        m_lowBattery = true;
        Analytics.Log("BatteryLow", false);
    }

    void HandleRobotConnecting(object sender, System.EventArgs e)
    {
        m_connecting = true;
        // Starts a 15-second watchdog by name, because StopConnectionTimeout stops it by name, and
        // Unity stops coroutines by string only when they were started with a string.
        StartCoroutine("ConnectionTimeoutCoroutine");
    }

    void StopConnectionTimeout()
    {
        StopCoroutine("ConnectionTimeoutCoroutine");
    }

    /// <summary>
    /// After 15 seconds, logs a timeout only if no connection has completed. Connected, a firmware
    /// update start and a session end can stop it earlier.
    /// </summary>
    IEnumerator ConnectionTimeoutCoroutine()
    {
        yield return new WaitForSeconds(15);
        if (!m_connected)
        {
            Analytics.Log("ConnectionTimeout", false);
            m_connecting = false;
        }
    }

    void HandleRobotDisconnected(object sender, System.EventArgs e)
    {
        // Clearing m_connected lets the next Initialized event be reported as a new connection.
        m_connected = false;
        Dictionary<string, string> info = new Dictionary<string, string>();
        info.Add("Orientation", m_orientation.OrientationString);
        info.Add("BatteryLow", IsBatteryLow);

        Analytics.Log("Disconnected", info, false);
    }

    void HandleBluetoothStateChanged(object sender, BluetoothStateEventArgs e)
    {
        m_bluetoothEnabled = e.IsAdapterEnabled;
    }

    void HandleFirmwareUpdateProgressChanged(object sender, FirmwareUpdateProgressEventArgs e)
    {
        // Progress above 0.99 counts as finished. FirmwareFinishedUpdate clears
        // m_firmwareUpdating, so the check ends the success event only once, even if both this
        // handler and FirmwareIsGood fire.
        if (e.Progress > .99f && m_firmwareUpdating)
            FirmwareFinishedUpdate();
    }

    void HandleFirmwareIsGood(object sender, System.EventArgs e)
    {
        if (m_firmwareUpdating)
            FirmwareFinishedUpdate();
    }

    /// <summary>
    /// Closes the "FirmwareUpdate" timed event as a success, with Flags carrying
    /// ScoreLabel.LastGameScore.
    /// </summary>
    void FirmwareFinishedUpdate()
    {
        m_firmwareUpdating = false;
        Dictionary<string, string> info = new Dictionary<string, string>();
        int score = ScoreLabel.LastGameScore;
        info.Add("Flags", score.ToString());
        info.Add("Success", "Yes");
        Analytics.EndTimedEvent("FirmwareUpdate", info);
    }

    void HandleRobotFirmwareStartedUpdate(object sender, System.EventArgs e)
    {
        // Stopping the connection watchdog keeps a long update from being logged as
        // ConnectionTimeout.
        StopConnectionTimeout();
        m_firmwareUpdating = true;
        Analytics.Log("FirmwareUpdate", true);
    }

    /// <summary>
    /// Closes the same timed event with Success set to No; Error is added only when a message
    /// exists.
    /// </summary>
    void HandleFirmwareUpdateError(object sender, FirmwareUpdateErrorEventArgs e)
    {
        Dictionary<string, string> info = new Dictionary<string, string>();
        int score = ScoreLabel.LastGameScore;
        info.Add("Flags", score.ToString());
        info.Add("Success", "No");
        
        if (e.Message != null)
            info.Add("Error", e.Message);
        
        Analytics.EndTimedEvent("FirmwareUpdate", info);
    }
}
