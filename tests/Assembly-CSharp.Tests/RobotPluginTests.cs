/*
 * Starting BLE discovery connects the simulated robot within three seconds. A state monitor
 * created beforehand raises RobotConnected with that robot, lists it among connected robots and
 * reports Connected.
 */
using SpheroUnityPlugin;
using UnityEngine;
using Xunit;

public class RobotPluginTests : GameTest
{
	[Fact]
	public void DiscoveryConnectsTheRobotAndTheMonitorReportsIt()
	{
		var monitor = new GameObject("monitor").AddComponent<ConnectionStateMonitorBehaviour>();
		RobotConnectionEventArgs connected = null;
		monitor.RobotConnected += (sender, e) => connected = e;
		Frames(0.1f);

		RobotProvider.Instance.StartDiscovery(DiscoveryProtocol.BLE);
		Frames(3f);

		Assert.NotNull(connected);
		Assert.Same(SimulatedRobot.Robot, connected.Ollie);
		Assert.Contains(connected.Ollie, RobotProvider.Instance.ConnectedRobots);
		Assert.Equal(Connection.ConnectionState.Connected, monitor.ConnectionState);
	}
}
