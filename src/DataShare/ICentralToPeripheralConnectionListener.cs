/*
 * Raises an event when the peripheral disconnects from the central.
 */
using System;
namespace DataShare
{
    public interface ICentralToPeripheralConnectionListener
    {
        event EventHandler<EventArgs> PeripheralDisconnectedFromCentral;
    }
}
