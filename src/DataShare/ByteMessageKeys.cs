/*
 * Keys for values sent over the data share; the explicit numbers 0 to 12 each fit the byte key
 * that IDataShareable.BroadcastToCentral takes.
 */
namespace DataShare
{
    public enum ByteMessageKeys
    {
        TrickName = 0,
        Vector2 = 1,
        Milliseconds = 2,
        Drift = 3,
        DeviceName = 4,
        PermissionResponse = 5,
        VideoUserId = 6,
        RobotName = 7,
        RobotMacAddress = 8,
        CameraManCountdown = 9,
        CameraRecording = 10,
        ConnectionRejected = 11,
        CameraManCancelled = 12
    }
}
