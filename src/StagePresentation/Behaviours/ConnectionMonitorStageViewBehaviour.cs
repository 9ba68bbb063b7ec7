/*
 * Reads the connection state monitor from the connection control singleton once in Awake. It then
 * assigns that same instance to every ConnectionMonitorShowRootBehaviour shown, so all views share
 * one monitor.
 */
using Connection;
using UnityEngine;
using Behaviours;

namespace StagePresentation.Behaviours
{
	public class ConnectionMonitorStageViewBehaviour :
		AbstractStageViewBehaviour<ConnectionMonitorShowRootBehaviour>
	{
		private IConnectionStateMonitor _connectionStateMonitor;

		private void Awake()
		{
			_connectionStateMonitor = SingletonBehaviour<ConnectionControlSingleton>.Instance.ConnectionStateMonitor;
		}

		protected override void OnShow(ConnectionMonitorShowRootBehaviour viewInstance)
		{
			viewInstance.ConnectionStateMonitor = _connectionStateMonitor;
		}
	}
}
