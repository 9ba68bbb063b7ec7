/*
 * Drives the on-screen connection sequence. On Start it runs the start runnables, shows a dark
 * background and the proximity overlay, and after a delay swaps to a USB overlay if no signal has
 * arrived. Events from the connection state monitor, Bluetooth monitor, connection control and
 * firmware updater then show or dismiss overlays, each kept in an instance field that is null
 * while hidden. Initialization ends the sequence by a firmware, reconnect or first-connection
 * path, and CompleteConnection starts timed coroutines that clear overlays and raise
 * ConnectionSequenceCompleted. Shared flags decide which path each event takes, and a return from
 * background restarts the sequence.
 */
using UnityEngine;
using System;
using System.Collections;
using SpheroUnityPlugin.Utils;
using SpheroUnityPlugin.Internal;
using Connection;

/// <summary>
/// Fires events regarding the connection sequence.
/// </summary>
public class ConnectionFlowBehaviour : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait for a signal before the proximity overlay is replaced by the USB overlay.
    /// </summary>
    [SerializeField]
    private float _waitForSignalDelay = 2f;
    /// <summary>
    /// This delay and the next two are counted in seconds from the same CompleteConnection call and
    /// run in parallel. With the defaults, the background clears at 1 s, the completion event fires
    /// at 3 s and the linked overlay goes at 10 s.
    /// </summary>
    [SerializeField]
    private float _dismissBackgroundDelay = 1f;
    [SerializeField]
    private float _sequenceCompleteDelay = 3f;
    [SerializeField]
    private float _dismissLinkedPrefabDelay = 10f;
    /// <summary>
    /// These four sources must be assigned before Awake, because RegisterListeners subscribes to
    /// each of them directly.
    /// </summary>
    [SerializeField]
    private ConnectionStateMonitorBehaviour _connectionState = null;
    [SerializeField]
    private FirmwareUpdaterBehaviour _firmwareUpdater = null;
    [SerializeField]
    private ConnectionControlBehaviour _connectionControl = null;
    [SerializeField]
    private BluetoothStateMonitorBehaviour _bluetoothState = null;

    /// <summary>
    /// Each prefab's Show returns the live overlay, which is kept in the matching instance field
    /// below.
    /// </summary>
    [SerializeField]
    private ShowRootWithClickDismissBehaviour _usbPrefab = null;
    [SerializeField]
    private ShowRootWithClickDismissBehaviour _helpPrefab = null;
    [SerializeField]
    private ProximityShowRootBehaviour _proximityPrefab = null;
    [SerializeField]
    private ShowRootWithLabelUpdateBehaviour _firmwareUpdatePrefab = null;
    [SerializeField]
    private DrivingMinigameShowRootBehaviour _drivingMinigamePrefab = null;
    [SerializeField]
    private ShowRootWithEventAfterAnimationBehaviour _firmwareCompletePrefab = null;
    [SerializeField]
    private InstantiateLinkedPrefabBehaviour _linkedPrefab = null;
    [SerializeField]
    private InstantiateNoBluetoothPrefabBehaviour _bluetoothPrefab = null;
    [SerializeField]
    private ShowRootBehaviour _darkBackgroundPrefab = null;
    [SerializeField]
    private ShowRootBehaviour _connectedPrefab = null;
    /// <summary>
    /// Start runnables run in array order when a sequence starts, and end runnables run when
    /// CompleteSequenceAfterDelay fires. A null array is skipped.
    /// </summary>
    [SerializeField]
    private AbstractRunnableBehaviour[] _startRunnables = null;
    [SerializeField]
    private AbstractRunnableBehaviour[] _endRunnables = null;

    /// <summary>
    /// Is the sequence making a reconnect back to the passed in robot?
    /// </summary>
    private bool _disconnected = false;

    /// <summary>
    /// Has the app gone to the background at any point?
    /// </summary>
    private bool _hasGoneToBackground = false;

    /// <summary>
    /// Set once a completed sequence has passed its delay. From then on, disconnects and
    /// initializations take the reconnect path and proximity is no longer shown. ResetState clears
    /// it.
    /// </summary>
    private bool _shouldShowTansparentOverlays = false;

    /// <summary>
    /// Set by any signal update and not reset by StartConnectionSequence. After a restart, the USB
    /// overlay therefore appears only if no signal was ever seen.
    /// </summary>
    private bool _signalHasBeenDetected = false;

    /// <summary>
    /// True from CompleteConnection until the next StartConnectionSequence; it also suppresses the
    /// delayed USB overlay.
    /// </summary>
    private bool _connected = false;

    private bool _robotDidSleep = false;

    /// <summary>
    /// Blocks proximity and the completion event; it is reset when a sequence starts.
    /// </summary>
    private bool _skipped = false;

    /// <summary>
    /// Each instance field is non-null only while its overlay is shown. Show helpers check for null
    /// to avoid duplicates, and Dismiss helpers unhook handlers and null the field.
    /// </summary>
    private ShowRootWithClickDismissBehaviour _usbInstance;
    private ShowRootWithClickDismissBehaviour _helpInstance;
    private ProximityShowRootBehaviour _proximityInstance;
    private ShowRootWithLabelUpdateBehaviour _firmwareUpdateInstance;
    private DrivingMinigameShowRootBehaviour _drivingMinigameInstance;
    private ShowRootWithEventAfterAnimationBehaviour _firmwareCompleteInstance;
    private InstantiateLinkedPrefabBehaviour _linkedInstance;
    private InstantiateNoBluetoothPrefabBehaviour _bluetoothInstance;
    private ShowRootBehaviour _darkBackgroundInstance;
    private ShowRootBehaviour _connectedInstance;
    private SpheroBridgeBehaviour _spheroBridge;

    #region unity methods

    public event EventHandler<EventArgs> ConnectionSequenceCompleted;

    private void Awake()
    {
        _spheroBridge = LazySingletonBehaviour<SpheroBridgeBehaviour>.Instance;
        RegisterListeners();
    }

    void Start()
    {
        StartConnectionSequence();
    }

    void RegisterListeners()
    {
        _spheroBridge.ApplicationBackgroundStateChanged += SpheroBridge_ApplicationBackgroundStateChanged;
        _connectionState.SignalStrengthUpdated += HandleSignalStrengthUpdated;
        _connectionState.RobotConnecting += HandleRobotConnecting;
        _connectionState.RobotDisconnected += HandleRobotDisconnected;
        _connectionState.RobotConnectionFailed += HandleRobotConnectionFailed;
        _connectionState.RobotDidSleep += HandleRobotDidSleep;
        _bluetoothState.BluetoothStateChanged += HandleBluetoothStateChanged;
        _connectionControl.Initialized += HandleInitialized;
        _firmwareUpdater.FirmwareIsGood += HandleFirmwareIsGood;
        _firmwareUpdater.FirmwareUpdateStarted += HandleRobotFirmwareStartedUpdate;
    }

    #endregion

    /// <summary>
    /// Resets only _connected and _skipped; other flags survive a restart. Each call schedules
    /// another USB check.
    /// </summary>
    void StartConnectionSequence()
    {
        _connected = false;
        _skipped = false;
        DoStartRunnables();
        ShowBackground();
        ShowProximity();
        StartCoroutine(ShowUsbInstanceAfterNoSignalAndDelay());
    }

    void HandleFirmwareIsGood(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Picks how to finish once connection control reports initialization. A visible
    /// firmware-update overlay wins, then a reconnect after a completed sequence, and otherwise the
    /// first-time connection path runs.
    /// </summary>
    void HandleInitialized(object sender, EventArgs e)
    {
        if (_firmwareUpdateInstance != null)
        {
            FinishFirmwareUpdateConnection();
        }
        else if (_shouldShowTansparentOverlays)
        {
            FinishReconnect();
        }
        else
        {
            FinishConnection();
        }
    }

    /// <summary>
    /// Clearing _disconnected first matters, because DismissBackground keeps the background while
    /// disconnected.
    /// </summary>
    void FinishReconnect()
    {
        _disconnected = false;
        DismissAll();
        DismissBackground();

        // The connected overlay is shown at most once, since this class never clears the field.
        if (_connectedInstance == null)
        {
            _connectedInstance = _connectedPrefab.Show();
        }
    }

    void FinishConnection()
    {
        DismissAll();
        DismissConnecting();
        DismissProximity();
        CompleteConnection();
    }

    /// <summary>
    /// DismissAll has already closed the update overlay and the minigame. The completion animation
    /// plays alone, and its AnimationEnded handler finishes through CompleteConnection.
    /// </summary>
    void FinishFirmwareUpdateConnection()
    {
        DismissAll();
        ShowFirmwareComplete();
        DismissFirmwareUpdate();
    }

    /// <summary>
    /// Both checks run on every event, but at most one can pass: showing needs the adapter off and
    /// dismissing needs it on.
    /// </summary>
    private void HandleBluetoothStateChanged(object sender, BluetoothStateEventArgs e)
    {
        if(ShouldShowBluetooth(e.IsAdapterEnabled))
        {
            _bluetoothInstance = _bluetoothPrefab.Show();
            ShowBackground();
        }

        if(ShouldDismissBluetooth(e.IsAdapterEnabled))
        {
            DismissBackground();
            _bluetoothInstance.Dismiss();
            _bluetoothInstance = null;
        }
    }

    private void OnDestroy()
    {
        UnRegisterListeners();
    }

    /// <summary>
    /// Null checks cover sources that are unassigned or already destroyed. Unity's overloaded
    /// equality makes destroyed objects compare equal to null.
    /// </summary>
    private void UnRegisterListeners()
    {
        if(_spheroBridge != null)
        {
            _spheroBridge.ApplicationBackgroundStateChanged -= SpheroBridge_ApplicationBackgroundStateChanged;
        }

        if(_connectionState != null)
        {
            _connectionState.SignalStrengthUpdated -= HandleSignalStrengthUpdated;
            _connectionState.RobotConnecting -= HandleRobotConnecting;
            _connectionState.RobotDisconnected -= HandleRobotDisconnected;
            _connectionState.RobotConnectionFailed -= HandleRobotConnectionFailed;
            _connectionState.RobotDidSleep -= HandleRobotDidSleep;
        }

        if(_bluetoothState != null)
        {
            _bluetoothState.BluetoothStateChanged -= HandleBluetoothStateChanged;
        }

        if(_connectionControl != null)
        {
            _connectionControl.Initialized -= HandleInitialized;
        }

        if(_firmwareUpdater != null)
        {
            _firmwareUpdater.FirmwareUpdateStarted -= HandleRobotFirmwareStartedUpdate;
            _firmwareUpdater.FirmwareIsGood -= HandleFirmwareIsGood;
        }
    }

    /// <summary>
    /// Marks the sequence disconnected so the background stays, clears the overlays and brings back
    /// proximity. The monitor has already switched to Seeking before raising this event.
    /// </summary>
    private void HandleRobotConnectionFailed(object sender, RobotConnectionEventArgs e)
    {
        _disconnected = true;
        DismissAll();
        ShowProximity();
    }

    /// <summary>
    /// After a completed sequence, only the flag is set. Before that, the screen returns to
    /// background plus proximity.
    /// </summary>
    void HandleRobotDisconnected(object sender, RobotConnectionEventArgs e)
    {
        if(_shouldShowTansparentOverlays)
        {
            _disconnected = true;
            ShowReconnect();
        }
        else
        {
            _disconnected = true;
            DismissAll();
            ShowBackground();
            ShowProximity();
        }
    }

    void ShowReconnect()
    {
    }

    #region Dismiss methods
    /// <summary>
    /// Leaves the background, help, Bluetooth and connected overlays alone; they have their own
    /// dismiss paths.
    /// </summary>
    void DismissAll()
    {
        DismissUsb();
        DismissProximity();
        DismissConnecting();
        DismissDrivingMinigame();
        DismissFirmwareUpdate();
        DismissFirmwareComplete();
        DismissLinked();
    }

    void DismissDrivingMinigame()
    {
        if(_drivingMinigameInstance != null)
        {
            _drivingMinigameInstance.Dismiss();
            _drivingMinigameInstance = null;
        }
    }

    /// <summary>
    /// Unhooking first means the dismissed overlay's animation event no longer reaches
    /// HandleFirmwareUpdateAnimationEnded.
    /// </summary>
    void DismissFirmwareUpdate()
    {
        if(_firmwareUpdateInstance != null)
        {
            _firmwareUpdateInstance.AnimationEnded -= HandleFirmwareUpdateAnimationEnded;
            _firmwareUpdateInstance.Dismiss();
            _firmwareUpdateInstance = null;
        }
    }

    void DismissFirmwareComplete()
    {
        if (_firmwareCompleteInstance != null)
        {
            _firmwareCompleteInstance.AnimationEnded -= HandleFirmwareCompleteAnimationEnded;
            _firmwareCompleteInstance.Dismiss();
            _firmwareCompleteInstance = null;
        }
    }

    void DismissLinked()
    {
        if (_linkedInstance != null)
        {
            _linkedInstance.Dismiss();
            _linkedInstance = null;
        }
    }
    #endregion

    void ShowFirmwareComplete()
    {
        if (_firmwareCompleteInstance == null)
        {
            _firmwareCompleteInstance = _firmwareCompletePrefab.Show();
            _firmwareCompleteInstance.AnimationEnded += HandleFirmwareCompleteAnimationEnded;
        }
    }

    /// <summary>
    /// End of the firmware path: the minigame opened during the update is closed, then normal
    /// completion runs.
    /// </summary>
    void HandleFirmwareCompleteAnimationEnded(object sender, EventArgs e)
    {
        DismissDrivingMinigame();
        CompleteConnection();
    }

    /// <summary>
    /// Shared end of each successful path. Clearing _disconnected first lets the delayed
    /// DismissBackground remove the background. Because the three coroutines run independently, a
    /// disconnect during the delays keeps the background and suppresses the completion event.
    /// </summary>
    void CompleteConnection()
    {
        _disconnected = false;
        _connected = true;
        DismissFirmwareComplete();
        ShowLinked();
        DismissProximity();
        StartCoroutine(DismissBackgroundAfterDelay());
        StartCoroutine(CompleteSequenceAfterDelay());
        StartCoroutine(DismissLinkedPrefabAfterDelay());
    }

    void ShowLinked()
    {
        if (_linkedInstance == null)
        {
            _linkedInstance = _linkedPrefab.Show();
        }
    }

    #region Coroutines

    /// <summary>
    /// The condition is checked once after the delay. A signal or connection that arrives earlier
    /// leaves proximity in place.
    /// </summary>
    IEnumerator ShowUsbInstanceAfterNoSignalAndDelay()
    {
        yield return new WaitForSeconds(_waitForSignalDelay);

        if (!_signalHasBeenDetected && !_connected)
        {
            DismissProximity();
            ShowUsb();
        }
    }

    void ShowUsb()
    {
        if (_usbInstance == null)
        {
            _usbInstance = _usbPrefab.Show();
            _usbInstance.ReadyToDismiss += HandleUSBHelpButtonClicked;
        }
    }

    /// <summary>
    /// The USB overlay's button swaps it for help without the background, while the background is
    /// removable. Closing help restores the background and USB overlay.
    /// </summary>
    void HandleUSBHelpButtonClicked(object sender, EventArgs e)
    {
        DismissUsb();
        DismissBackground();
        ShowHelp();
    }

    void ShowHelp()
    {
        if (_helpInstance == null)
        {
            _helpInstance = _helpPrefab.Show();
            _helpInstance.ReadyToDismiss += HandleHelpReadyToDismiss;
        }
    }

    void HandleHelpReadyToDismiss(object sender, EventArgs e)
    {
        DismissHelp();
        ShowBackground();
        ShowUsb();
    }

    #endregion

    void DismissHelp()
    {
        if (_helpInstance != null)
        {
            _helpInstance.ReadyToDismiss -= HandleHelpReadyToDismiss;
            _helpInstance.Dismiss();
            _helpInstance = null;
        }
    }

    IEnumerator DismissBackgroundAfterDelay()
    {
        yield return new WaitForSeconds(_dismissBackgroundDelay);

        DismissBackground();
    }

    /// <summary>
    /// USB dismissal and the end runnables always run. The event is raised only if no disconnect or
    /// skip happened during the delay, and later events then take the reconnect path.
    /// </summary>
    IEnumerator CompleteSequenceAfterDelay()
    {
        yield return new WaitForSeconds(_sequenceCompleteDelay);

        DismissUsb();

        DoEndRunnables();

        if (ConnectionSequenceCompleted != null && !_disconnected && !_skipped)
        {
            ConnectionSequenceCompleted(this, EventArgs.Empty);
        }

        _shouldShowTansparentOverlays = true;
    }

    IEnumerator DismissLinkedPrefabAfterDelay()
    {
        yield return new WaitForSeconds(_dismissLinkedPrefabDelay);

        DismissLinked();
    }

    void DoStartRunnables()
    {
        if(_startRunnables != null)
        {
            foreach(AbstractRunnableBehaviour runnable in _startRunnables)
            {
                runnable.Run();
            }
        }
    }

    void DoEndRunnables()
    {
        if(_endRunnables != null)
        {
            foreach (AbstractRunnableBehaviour runnable in _endRunnables)
            {
                runnable.Run();
            }
        }        
    }
    
    private void HandleRobotFirmwareStartedUpdate(object sender, EventArgs e)
    {
        DismissProximity();
        DismissConnecting();
        ShowBackground();
        ShowFirmwareUpdate();
    }

    private void DismissConnecting()
    {

    }

    /// <summary>
    /// The updater is handed over after Show. When the overlay's animation ends, the driving
    /// minigame appears.
    /// </summary>
    private void ShowFirmwareUpdate()
    {
        if (_firmwareUpdateInstance == null)
        {
            _firmwareUpdateInstance = _firmwareUpdatePrefab.Show();
            _firmwareUpdateInstance.AnimationEnded += HandleFirmwareUpdateAnimationEnded;
            _firmwareUpdateInstance.FirmwareUpdater = _firmwareUpdater;
        }
    }

    private void HandleFirmwareUpdateAnimationEnded(object sender, EventArgs e)
    {
        ShowDrivingMinigame();
    }

    void ShowDrivingMinigame()
    {
        if (_drivingMinigameInstance == null)
        {
            _drivingMinigameInstance = _drivingMinigamePrefab.Show();
        }
    }

    private void HandleRobotConnecting(object sender, RobotConnectionEventArgs e)
    {
        DismissProximity();
        ShowConnecting();
    }

    void ShowConnecting()
    {

    }

    void DismissProximity()
    {
        if (_proximityInstance != null)
        {
            _proximityInstance.Dismiss();
            _proximityInstance = null;
        }
    }

    /// <summary>
    /// Any forwarded strength counts as detection; the monitor forwards only changed values. USB
    /// and help close, and proximity reappears if the monitor is still seeking.
    /// </summary>
    private void HandleSignalStrengthUpdated(object sender, SignalStrengthEventArgs e)
    {
        _signalHasBeenDetected = true;
       
        DismissUsb();
        DismissHelp();

        if (ShouldShowProximity())
        {
            ShowProximity();
        }
    }

    void DismissUsb()
    {
        if (ShouldDismissUSBInstance())
        {
            _usbInstance.ReadyToDismiss -= HandleUSBHelpButtonClicked;
            _usbInstance.Dismiss();
            _usbInstance = null;
        }
    }

    /// <summary>
    /// While disconnected, the background stays, so overlays shown during a reconnect attempt still
    /// sit on it.
    /// </summary>
    private void DismissBackground()
    {
        if(_darkBackgroundInstance != null && !_disconnected)
        {
            _darkBackgroundInstance.Dismiss();
            _darkBackgroundInstance = null;
        }        
    }

    void ShowBackground()
    {
        if(_darkBackgroundInstance == null)
        {
            _darkBackgroundInstance = _darkBackgroundPrefab.Show();
        }        
    }

    #region Prefab Show Conditions

    bool ShouldDismissUSBInstance()
    {
        return _usbInstance != null;
    }

    bool ShouldDismissBluetooth(bool isAdapterEnabled)
    {
        return isAdapterEnabled && _bluetoothInstance != null;
    }

    bool ShouldShowBluetooth(bool isAdapterEnabled)
    {
        return !isAdapterEnabled && _bluetoothInstance == null;
    }

    bool ShouldShowConnecting()
    {
        return false;
    }

    /// <summary>
    /// Proximity appears only while seeking, when it is not already shown, before any completed
    /// sequence and not after a skip.
    /// </summary>
    bool ShouldShowProximity()
    {
        return _connectionState.ConnectionState == ConnectionState.Seeking && _proximityInstance == null && !_shouldShowTansparentOverlays && !_skipped;
    }

    void ShowProximity()
    {
        if (ShouldShowProximity())
        {
            ShowBackground();
            _proximityInstance = (ProximityShowRootBehaviour)_proximityPrefab.Show();
            _proximityInstance.ConnectionStateMonitor = _connectionState;
        }
    }

    private void HandleSkipClicked(object sender, EventArgs e)
    {
        _skipped = true;
        CompleteConnection();
    }
    #endregion
    
    private void HandleRobotDidSleep(object sender, RobotConnectionEventArgs e)
    {
        _robotDidSleep = true;
    }

    /// <summary>
    /// On resume, the sequence restarts only if a background reset was recorded. Pausing resets
    /// state here only on Android; elsewhere ResetState comes from the bridge event, which ignores
    /// its flag.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if(!paused)
        {
            if (_hasGoneToBackground)
            {
                StartConnectionSequence();
                _hasGoneToBackground = false;
            }            
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                ResetState();
            }
        }
    }

    void SpheroBridge_ApplicationBackgroundStateChanged(bool backgrounded)
    {
        ResetState();
    }

    /// <summary>
    /// Forcing the monitor back to Seeking lets proximity show again, and _hasGoneToBackground
    /// makes the next resume restart the sequence.
    /// </summary>
    void ResetState()
    {
        _connectionState.ConnectionState = ConnectionState.Seeking;
        _shouldShowTansparentOverlays = false;
        _hasGoneToBackground = true;
    }
}
