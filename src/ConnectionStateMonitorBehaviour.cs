/*
 * Translates robot provider callbacks into connection events and a tracked ConnectionState.
 * HandleRobotChangedState maps provider states to failed, connecting, connected and disconnected
 * events, and each one updates ConnectionState before raising its event, so listeners read the new
 * value. A connected robot is subscribed for async messages, so a sleep message marks the monitor
 * as sleeping and the next disconnect reports Sleeping instead of Seeking. Signal strength is
 * forwarded only when it differs from the last value.
 */
using UnityEngine;
using System;
using SpheroUnityPlugin;
using SpheroUnityPlugin.AsyncMessages;

public class ConnectionStateMonitorBehaviour : MonoBehaviour, Connection.IConnectionStateMonitor
{
    /// <summary>
    /// Taken from the provider singleton in Awake. The subscriptions wait until Start and are
    /// skipped if the provider is null.
    /// </summary>
    RobotProvider _provider = null;

    /// <summary>
    /// Set by any sleep event and cleared only on a successful connection; it decides whether a
    /// disconnect reports Sleeping.
    /// </summary>
    bool _isSleeping = false;

    /// <summary>
    /// Starts at 0, so a first reading of 0 is not forwarded.
    /// </summary>
    int _previousSignalStrength;

    void Awake()
    {
        _provider = RobotProvider.Instance;
    }

    void Start()
    {
        if(_provider != null)
        {
            _provider.RobotChangedState += HandleRobotChangedState;
            _provider.RobotSignalStrengthUpdated += HandleRobotSignalStrengthUpdated;
        }

        // Start always begins in Seeking, overriding any earlier assignment.
        ConnectionState = Connection.ConnectionState.Seeking;
    }

    void OnDestroy()
    {
        if(_provider != null)
        {
            _provider.RobotChangedState -= HandleRobotChangedState;
            _provider.RobotSignalStrengthUpdated -= HandleRobotSignalStrengthUpdated;
        } 
    }

    #region IState implementation
    private Connection.ConnectionState _connectionState;
    public Connection.ConnectionState ConnectionState
    {
        get
        {
            return _connectionState;
        }
        set
        {
            _connectionState = value;
        }
    }

    private bool _firmwareUpdating;
    public bool FirmwareUpdating
    {
        get
        {
            return _firmwareUpdating;
        }
        set
        {
            _firmwareUpdating = value;
        }

    }

    public event EventHandler<RobotConnectionEventArgs> RobotConnecting;

    public event EventHandler<RobotConnectionEventArgs> RobotConnectionFailed;

    public event EventHandler<RobotConnectionEventArgs> RobotConnected;

    public event EventHandler<RobotConnectionEventArgs> RobotDisconnected;

    public event EventHandler<SignalStrengthEventArgs> SignalStrengthUpdated;

    public event EventHandler<RobotConnectionEventArgs> RobotDidSleep;

    #endregion

    public void HandleRobotSignalStrengthUpdated(IRobot robot, int signalStrength)
    {
        if(signalStrength != _previousSignalStrength)
        {
            _previousSignalStrength = signalStrength;
            if(SignalStrengthUpdated != null)
            {
                SignalStrengthUpdated(this, new SignalStrengthEventArgs() { Strength = signalStrength });
            }
        }
    }

    private void HandleRobotChangedState(IRobot robot, SpheroUnityPlugin.RobotState previousState, SpheroUnityPlugin.RobotState newState)
    {
        switch (newState)
        {
            case SpheroUnityPlugin.RobotState.Failed:
                SendConnectionFailedEvent();
                break;
            case SpheroUnityPlugin.RobotState.Connecting:
                SendConnectionInitiatedEvent();
                break;
            case SpheroUnityPlugin.RobotState.Connected:
                SendConnectionSuceededEvent(robot);
                break;
            // Lost and disconnected are handled alike; other states change nothing.
            case SpheroUnityPlugin.RobotState.ConnectionLost:
                SendDisconnectionEvent(robot);
                break;
            case SpheroUnityPlugin.RobotState.Disconnected:
                SendDisconnectionEvent(robot);
                break;
            default:
                break;
        }
    }

    public void SendConnectionFailedEvent()
    {
        // Failure returns to Seeking before listeners run, so the flow's proximity check can pass.
        ConnectionState = Connection.ConnectionState.Seeking;
        
        if(RobotConnectionFailed != null)
        {
            RobotConnectionFailed(this, new RobotConnectionEventArgs());
        }
    }

    /// <summary>
    /// When sleeping, RobotDidSleep is raised again before RobotDisconnected, which then carries
    /// Sleeping as its state.
    /// </summary>
    public void SendDisconnectionEvent(IRobot robot)
    {
        if(!_isSleeping)
        {
            ConnectionState = Connection.ConnectionState.Seeking;
        }
        else
        {
            ConnectionState = Connection.ConnectionState.Sleeping;
            SendSleepEvent();
        }

        if(robot != null)
        {
            robot.ReceivedAsyncMessage -= Robot_ReceivedAsyncMessage;
        }

        if (RobotDisconnected != null)
        {
            RobotDisconnected(this, new RobotConnectionEventArgs() { ConnectionState = this.ConnectionState });
        }
    }

    /// <summary>
    /// Clears the sleeping flag first. The robot is dereferenced and cast to the event's robot
    /// type, so a null robot or another robot type throws before any event is raised.
    /// </summary>
    public void SendConnectionSuceededEvent(IRobot robot)
    {
        _isSleeping = false;
        ConnectionState = Connection.ConnectionState.Connected;
        robot.ReceivedAsyncMessage += Robot_ReceivedAsyncMessage;

        if (RobotConnected != null)
        {
            RobotConnected(this, new RobotConnectionEventArgs() { ConnectionState = this.ConnectionState, Ollie= (Ollie)robot });
        }
    }

    /// <summary>
    /// Only sleep messages matter; other async messages are ignored.
    /// </summary>
    void Robot_ReceivedAsyncMessage(IRobot robot, AsyncMessage message)
    {
        if(message is SleepDidOccurMessage)
        {
            SendSleepEvent();
        }
    }

    public void SendConnectionInitiatedEvent()
    {
        ConnectionState = Connection.ConnectionState.Connecting;
        if (RobotConnecting != null)
        {
            RobotConnecting(this, new RobotConnectionEventArgs() { ConnectionState = this.ConnectionState });
        }
    }

    public void SendSleepEvent()
    {
        _isSleeping = true;

        if(RobotDidSleep != null)
        {
            RobotDidSleep(this, new RobotConnectionEventArgs());
        }
    }
}
