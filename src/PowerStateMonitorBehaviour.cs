using System;
using UnityEngine;
using Connection.AppLifecycleMonitor;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Internal.Power;

/// <summary>
/// Forwards battery state changes from the connection's power monitor as one event per battery
/// level. Each Initialized event from the connection control supplies a power monitor, which
/// replaces and detaches the previous one. Backgrounding drops the monitor until the next
/// initialization. Each update is compared with the last state forwarded, and only changes raise
/// the matching event. The event arguments carry the monitor's current and previous states.
/// </summary>
public class PowerStateMonitorBehaviour : MonoBehaviour 
{
    [SerializeField]
    ConnectionControlBehaviour _connectionControl;

    [SerializeField]
    ConnectionStateMonitorBehaviour _connectionState;

    [SerializeField]
    AppLifecycleStateMonitorBehaviour _appLifecycle;

    /// <summary>
    /// With no monitor, this and PreviousPowerState return new BatteryState(), which is the enum's
    /// zero value.
    /// </summary>
    public BatteryState PowerState
    {
        get
        {
            return _monitor != null ? _monitor.PowerState : new BatteryState();
        }
    }

    public BatteryState PreviousPowerState
    {
        get
        {
            return _monitor != null ? _monitor.PreviousPowerState : new BatteryState();
        }
    }

    private IPowerStateMonitor _monitor;
    /// <summary>
    /// This is the last state forwarded. It is kept when the monitor is dropped or replaced, so a
    /// new monitor that reports the same state raises no event.
    /// </summary>
    private BatteryState _batteryState;
    private bool _running;

    public event EventHandler<PowerStateUpdatedEventArgs> BatteryVoltageIsCharging;

    public event EventHandler<PowerStateUpdatedEventArgs> BatteryVoltageIsOkay;

    public event EventHandler<PowerStateUpdatedEventArgs> BatteryVoltageIsLow;

    public event EventHandler<PowerStateUpdatedEventArgs> BatteryVoltageIsCritical;

    /// <summary>
    /// Both referenced components must be assigned, because the subscriptions here throw on a
    /// missing reference.
    /// </summary>
    void Awake()
    {
        _connectionControl.Initialized += HandleInitialized;
        _appLifecycle.Backgrounded += HandleBackgrounded;
    }

    /// <summary>
    /// Drops only the current monitor; the Initialized and Backgrounded subscriptions are kept, so
    /// a new connection reattaches a monitor.
    /// </summary>
    void HandleBackgrounded(object sender, System.EventArgs e)
    {
        ShutdownMonitor();
    }

    void OnDestroy()
    {
        UnregisterEvents();
    }

    void HandleInitialized(object sender, Connection.ConnectionInitializedEventArgs e)
    {
        Initialize(e.PowerMonitor);
    }

    /// <summary>
    /// Each reference is checked because serialized components may already be destroyed or unset
    /// when this object is torn down.
    /// </summary>
    void UnregisterEvents()
    {
        if (_monitor != null)
        {
            _monitor.PowerStateUpdated -= HandlePowerStateUpdated;
        }

        if (_connectionControl != null)
        {
            _connectionControl.Initialized -= HandleInitialized;
        }

        if (_appLifecycle != null)
        {
            _appLifecycle.Backgrounded -= HandleBackgrounded;
        }
    }

    void Initialize(IPowerStateMonitor powerMonitor)
    {
        SetPowerStateMonitor(powerMonitor);
    }

    /// <summary>
    /// Any previous monitor is detached first; every initialization attaches its monitor, and a
    /// null monitor throws at the subscription.
    /// </summary>
    void SetPowerStateMonitor(IPowerStateMonitor monitor)
    {
        ShutdownMonitor();
        _monitor = monitor;
        _monitor.PowerStateUpdated += HandlePowerStateUpdated;
    }

    void ShutdownMonitor()
    {
        if (_monitor != null)
        {
            _monitor.PowerStateUpdated -= HandlePowerStateUpdated;
        }
        _monitor = null;
    }

    /// <summary>
    /// Both the robot and the monitor-supplied previousState are ignored; the comparison uses the
    /// stored field. For example, Ok followed by Ok raises nothing, while Ok followed by Low raises
    /// BatteryVoltageIsLow once.
    /// </summary>
    void HandlePowerStateUpdated(IRobot robot, BatteryState previousState, BatteryState newState)
    {
        if(newState != _batteryState)
        {
            _batteryState = newState;
            SendNewPowerStateEvent();
        }
    }

    void SendNewPowerStateEvent()
    {
        switch(_batteryState)
        {
            case BatteryState.Charging:
                SendPowerStateEvent(BatteryVoltageIsCharging);
                break;
            case BatteryState.Ok:
                SendPowerStateEvent(BatteryVoltageIsOkay);
                break;
            case BatteryState.Low:
                SendPowerStateEvent(BatteryVoltageIsLow);
                break;
            case BatteryState.Critical:
                SendPowerStateEvent(BatteryVoltageIsCritical);
                break;
			// Unknown is still stored as the current state but raises no event. A later return to
			// the earlier known level therefore counts as a change and fires again.
			case BatteryState.Unknown:
				break;
        }
    }

    void SendPowerStateEvent(EventHandler<PowerStateUpdatedEventArgs> handler)
    {
        if(handler != null)
        {
            // The arguments are read from the properties, so they hold the monitor's own current
            // and previous states rather than the values this component compared.
            handler(this, new PowerStateUpdatedEventArgs {PowerState = PowerState, PreviousPowerState = PreviousPowerState});
        }
    }
}

/// <summary>
/// Carries the current and previous battery states for each battery level event.
/// </summary>
[System.Serializable]
public sealed class PowerStateUpdatedEventArgs : System.EventArgs
{
    public BatteryState PowerState {get;set;}

    public BatteryState PreviousPowerState {get;set;}
}
