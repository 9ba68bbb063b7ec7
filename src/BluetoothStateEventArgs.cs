/*
 * Event data carrying whether the Bluetooth adapter is powered on.
 */
using System;

[Serializable]
public sealed class BluetoothStateEventArgs : EventArgs
{
	public bool IsAdapterEnabled { get; set; }
}
