/*
 * Raises RecordingStatusChanged when the cameraman's recording status changes.
 */
using System;
using StuntCam.Behaviours;

namespace StuntCam
{
    public interface IRecordingStatusListener
    {
        event EventHandler<CameramanRecordingEventArgs> RecordingStatusChanged;
    }
}
