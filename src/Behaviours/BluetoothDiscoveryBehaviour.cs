/*
 * Decides when BLE robot discovery runs, using the lifecycle, connection-state and
 * Bluetooth-adapter monitors assigned in the Inspector. Discovery starts in Start, on either kind
 * of return from background, when the adapter turns back on, and after a disconnect only if the
 * robot had slept, no connection had begun, or Bluetooth is off. Backgrounding and destruction
 * stop it. Three flags carry state between handlers: _aboutToSleep is set by the sleep event and
 * cleared after the disconnect that follows, _noPriorConnections clears on the first connecting
 * event, and _bluetoothDisabled mirrors the last adapter report.
 */
using Connection.AppLifecycleMonitor;
using SpheroUnityPlugin;
using System;
using UnityEngine;

namespace Behaviours
{
	public class BluetoothDiscoveryBehaviour : MonoBehaviour
	{
		private RobotProvider _provider;

		[SerializeField]
		private AppLifecycleStateMonitorBehaviour _lifecycle;

		[SerializeField]
		private ConnectionStateMonitorBehaviour _stateMonitor;

		[SerializeField]
		private BluetoothStateMonitorBehaviour _bluetoothStateMonitor;

		private bool _aboutToSleep;

		private bool _bluetoothDisabled;

		private bool _noPriorConnections;

		private void Awake()
		{
			// Starts true so a disconnect before any connecting event still restarts discovery.
			_noPriorConnections = true;
			_provider = RobotProvider.Instance;
			// Chooses the BLE descriptor that does not prompt the user, before Start begins
			// discovery.
			_provider.SetRadioDescriptor(RadioDescriptorIdentifier.BLE_NO_USER_PROMPT);
			// Subscriptions are made in Awake, so all three serialized monitors must be assigned
			// or this throws.
			_lifecycle.Backgrounded += HandleBackgrounded;
			_lifecycle.UnBackgrounded += HandleUnBackgrounded;
			_lifecycle.ManuallyUnBackgrounded += HandleManuallyUnBackgrounded;
			_stateMonitor.RobotDidSleep += HandleRobotDidSleep;
			_stateMonitor.RobotDisconnected += HandleRobotDisconnected;
			_stateMonitor.RobotConnecting += HandleRobotConnecting;
			_bluetoothStateMonitor.BluetoothStateChanged += BluetoothStateMonitor_BluetoothStateChanged;
		}

		private void Start()
		{
			StartDiscovery();
		}

		private void BluetoothStateMonitor_BluetoothStateChanged(object sender, BluetoothStateEventArgs e)
		{
			// Restarts only on an off-to-on change; the flag is written after this check, so here
			// it still holds the previous report.
			if (e.IsAdapterEnabled && _bluetoothDisabled)
			{
				StartDiscovery();
			}
			_bluetoothDisabled = !e.IsAdapterEnabled;
		}

		private void HandleRobotConnecting(object sender, RobotConnectionEventArgs e)
		{
			_noPriorConnections = false;
		}

		private void HandleUnBackgrounded(object sender, System.EventArgs e)
		{
			StartDiscovery();
		}

		private void HandleManuallyUnBackgrounded(object sender, System.EventArgs e)
		{
			StartDiscovery();
		}

		private void HandleRobotDisconnected(object sender, RobotConnectionEventArgs e)
		{
			// A disconnect from a robot that neither slept nor lost Bluetooth, after a prior
			// connection, leaves discovery stopped.
			if (_aboutToSleep || _noPriorConnections || _bluetoothDisabled)
			{
				StartDiscovery();
				// Only the sleep flag is cleared here; the other two keep their values.
				_aboutToSleep = false;
			}
		}

		private void HandleRobotDidSleep(object sender, RobotConnectionEventArgs e)
		{
			_aboutToSleep = true;
		}

		private void HandleBackgrounded(object sender, System.EventArgs e)
		{
			StopDiscovery();
		}

		private void StartDiscovery()
		{
			_provider.StartDiscovery(DiscoveryProtocol.BLE);
		}

		private void StopDiscovery()
		{
			_provider.StopDiscovery(DiscoveryProtocol.BLE);
		}

		private void OnDestroy()
		{
			if (_provider != null)
			{
				StopDiscovery();
			}
			// Unity's null check is false for destroyed monitors, so unsubscribing from them is
			// skipped.
			if (_lifecycle != null)
			{
				_lifecycle.Backgrounded -= HandleBackgrounded;
				_lifecycle.UnBackgrounded -= HandleUnBackgrounded;
				_lifecycle.ManuallyUnBackgrounded -= HandleManuallyUnBackgrounded;
			}
			if (_stateMonitor != null)
			{
				_stateMonitor.RobotDidSleep -= HandleRobotDidSleep;
				_stateMonitor.RobotDisconnected -= HandleRobotDisconnected;
				_stateMonitor.RobotConnecting -= HandleRobotConnecting;
			}
			if (_bluetoothStateMonitor != null)
			{
				_bluetoothStateMonitor.BluetoothStateChanged -= BluetoothStateMonitor_BluetoothStateChanged;
			}
		}
	}
}
