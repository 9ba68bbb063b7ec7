namespace DataShare.Behaviours
{
    /// <summary>
    /// Keys the driver's phone sends to the camera phone; the numbers are those of ByteMessageKeys.
    /// </summary>
    public enum CameramanKeys
    {
        TrickName = ByteMessageKeys.TrickName,
        Position = ByteMessageKeys.Vector2,
        AirtimeValue = ByteMessageKeys.Milliseconds,
        DriftStatus = ByteMessageKeys.Drift,
        CountdownValue = ByteMessageKeys.CameraManCountdown,
        RecordingStatus = ByteMessageKeys.CameraRecording,
        ConnectionRejected = ByteMessageKeys.ConnectionRejected
    }
}
