using System;
namespace Connection
{
    public interface IBluetoothStateMonitor
    {
        /// <summary>
        /// Occurs when the local device's bluetooth state changes.
        /// </summary>
        event EventHandler<BluetoothStateEventArgs> BluetoothStateChanged;
    }
}
