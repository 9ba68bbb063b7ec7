/*
 * Steps the linked show count up when the Bluetooth adapter reports enabled and down when it
 * reports disabled, the reverse of the disabled-Bluetooth behaviour, and resets the count on every
 * signal-strength update from the connection monitor.
 */
using UnityEngine;
using SpheroUnityPlugin;

public class AddShowCountIfDeepSleepBehaviour : MonoBehaviour
{    
	[SerializeField]
    private ConnectionStateMonitorBehaviour _connectionMonitor;

	[SerializeField]
    private BluetoothStateMonitorBehaviour _bluetoothMonitor;
	
	[SerializeField]
	private ShowByShowCountBehaviour _showCount;
    
	private RobotProvider _provider;
    
	private void Awake()
	{
		_connectionMonitor.SignalStrengthUpdated += HandleSignalStrengthUpdated;
		_bluetoothMonitor.BluetoothStateChanged += HandleBluetoothStateChanged;
	}

	private void HandleBluetoothStateChanged (object sender, BluetoothStateEventArgs e)
	{
		if (e.IsAdapterEnabled)
        {
        	_showCount++;
        }
        else
        {           
        	_showCount--;
        }
	}

	private void HandleSignalStrengthUpdated (object sender, SignalStrengthEventArgs e)
	{
		// Any signal-strength report sets the count straight to zero, whatever the Bluetooth
		// handler had added.
		_showCount.SetShowCount(0);
	}
}
