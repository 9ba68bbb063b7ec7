/*
 * Steps the show count of the linked ShowByShowCountBehaviour up when the Bluetooth adapter
 * reports disabled, and down when it reports enabled.
 */
using UnityEngine;

public class AddShowCountIfBluetoothIsDisabledBehaviour : MonoBehaviour
{
	[SerializeField]
	private BluetoothStateMonitorBehaviour _bluetoothMonitor;
    [SerializeField]
	private ShowByShowCountBehaviour _showCount;

	private void Awake()
	{
		_bluetoothMonitor.BluetoothStateChanged += HandleBluetoothStateChanged;
	}

	private void HandleBluetoothStateChanged (object sender, BluetoothStateEventArgs e)
	{
		if (e.IsAdapterEnabled)
		{
			_showCount--;
		}
		else
		{
			_showCount++;
		}
	}
}
