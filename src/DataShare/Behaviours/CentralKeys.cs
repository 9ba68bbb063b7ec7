namespace DataShare.Behaviours
{
    /// <summary>
    /// Keys of the pairing exchange between the camera phone and the driver's phone; the numbers
    /// are those of ByteMessageKeys.
    /// </summary>
    public enum CentralKeys
    {
        DeviceName = ByteMessageKeys.DeviceName,
        PeripheralPermissionResponse = ByteMessageKeys.PermissionResponse,
        DriverName = ByteMessageKeys.VideoUserId,
        ConnectionRejected = ByteMessageKeys.ConnectionRejected,
        UserPairingCancellation = ByteMessageKeys.CameraManCancelled
    }
}
