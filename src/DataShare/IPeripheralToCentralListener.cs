/*
 * Raises ReceivedData carrying each incoming message from the byte key-value share.
 */
using System;
using SpheroUnityPlugin.ByteKeyValueShare;
namespace DataShare
{
    public interface IPeripheralToCentralListener
    {
        event EventHandler<ReceivedMessageEventArgs> ReceivedData;
    }
}
