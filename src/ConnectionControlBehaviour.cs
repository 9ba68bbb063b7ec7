/*
 * Relays the connection singleton's Initialized event to scene objects, always naming the
 * singleton as sender. Start lowers the plugin's minimum log level to warnings and subscribes. If
 * the singleton finished initializing before this object started, Start replays the current state
 * at once, so late arrivals still receive the control objects. Handlers must subscribe before this
 * Start runs to see that replay.
 */
using Connection;
using SpheroUnityPlugin.Utils;
using System;
using UnityEngine;

public class ConnectionControlBehaviour : MonoBehaviour, IConnectionInitializationMonitor
{
	private ConnectionControlSingleton _connectionControl;

	public event EventHandler<ConnectionInitializedEventArgs> Initialized;

	private void Start()
	{
		DLog.MinLogLevel = DLog.LogLevel.Warn;
		_connectionControl = ConnectionControlSingleton.Instance;
		_connectionControl.Initialized += HandleInitialized;
		// Without this replay, a connection completed before this object existed would never reach
		// the scene.
		if (_connectionControl.IsInitialized)
		{
			InitializeNewConnection();
		}
	}

	private void OnDestroy()
	{
		if (_connectionControl != null)
		{
			_connectionControl.Initialized -= HandleInitialized;
		}
	}

	private void HandleInitialized(object sender, ConnectionInitializedEventArgs e)
	{
		if (this.Initialized != null)
		{
			// Repackages the arguments, the robot included, with the singleton as sender.
			this.Initialized(_connectionControl, new ConnectionInitializedEventArgs
			{
				IsDarkside = e.IsDarkside,
				MovementController = e.MovementController,
				MessageQueue = e.MessageQueue,
				OvalControl = e.OvalControl,
				PowerMonitor = e.PowerMonitor,
				Driveable = e.Driveable,
				GyroNotifier = e.GyroNotifier,
				MacroControl = e.MacroControl,
				OvalInitializer = e.OvalInitializer,
				Ollie = e.Ollie
			});
		}
	}

	public void InitializeNewConnection()
	{
		if (this.Initialized != null)
		{
			// The singleton exposes no robot property, so the replayed arguments leave Ollie
			// unset, unlike the forwarded event.
			this.Initialized(_connectionControl, new ConnectionInitializedEventArgs
			{
				IsDarkside = _connectionControl.IsDarkside,
				MovementController = _connectionControl.MovementControl,
				MessageQueue = _connectionControl.MessageQueue,
				OvalControl = _connectionControl.OvalControl,
				PowerMonitor = _connectionControl.PowerMonitor,
				Driveable = _connectionControl.Driveable,
				GyroNotifier = _connectionControl.GyroNotifier,
				MacroControl = _connectionControl.MacroControl,
				OvalInitializer = _connectionControl.OvalInitializer
			});
		}
	}
}
