/*
 * Reports each step of a robot connection as events (connecting, failure, connected, disconnected
 * and sleep), plus signal-strength updates, and exposes the current ConnectionState for reading
 * between events.
 */
using System;

namespace Connection {
    public interface IConnectionStateMonitor {
        event EventHandler<RobotConnectionEventArgs> RobotConnecting;
        event EventHandler<RobotConnectionEventArgs> RobotConnectionFailed;
        event EventHandler<RobotConnectionEventArgs> RobotConnected;
        event EventHandler<RobotConnectionEventArgs> RobotDisconnected;
        event EventHandler<SignalStrengthEventArgs> SignalStrengthUpdated;
        event EventHandler<RobotConnectionEventArgs> RobotDidSleep;
	ConnectionState ConnectionState {get;}
    }
}
