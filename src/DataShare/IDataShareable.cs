/*
 * Sends keyed byte payloads and permission answers to the central device.
 */
namespace DataShare
{
    public interface IDataShareable
    {
        void BroadcastToCentral(byte key, byte[] value);
        void BroadcastPermissionResponse(bool acceptRequest);
    }
}
