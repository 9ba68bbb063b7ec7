using System;
using SpheroUnityPlugin;

/// <summary>
/// Event payload of a connection change: the new connection state and, on connect, the robot.
/// </summary>
public class RobotConnectionEventArgs : EventArgs
{
	public Connection.ConnectionState ConnectionState { get; set; }
	public Ollie Ollie { get; set; }
}
