/*
 * Relays the central's recording status as RecordingStatusChanged events. Awake subscribes to the
 * data-share control's ReceivedData, and only messages under the recording-status key become
 * events.
 */
using System;
using DataShare.Behaviours;
using SpheroUnityPlugin.ByteKeyValueShare;
using UnityEngine;

namespace StuntCam.Behaviours
{
    public class CameramanRecordingBehaviour : MonoBehaviour, IRecordingStatusListener
    {
        #region members

        [SerializeField]
        private PeripheralDataShareControlBehaviour _dataShareControl = null;

        #endregion
        #region events
        public event EventHandler<CameramanRecordingEventArgs> RecordingStatusChanged;
        #endregion

        #region MonoBehaviour lifecycle

        private void Awake()
        {
            _dataShareControl.ReceivedData += HandleReceivedData;
        }

        private void HandleReceivedData (object sender, ReceivedMessageEventArgs e)
        {
            if(e.Key == (byte)CameramanKeys.RecordingStatus)
            {
                // Only a first byte of exactly 0x01 means recording; 0x00 or any other value
                // reports not recording, and an empty value throws.
                var isRecording = e.Value[0] == 0x01;

                if(RecordingStatusChanged != null)
                {
                    RecordingStatusChanged(this, new CameramanRecordingEventArgs{ IsRecording = isRecording });
                }
            }
        }

        #endregion
    }

    [Serializable]
    public sealed class CameramanRecordingEventArgs : EventArgs
    {
        public bool IsRecording { get; set; }
    }
}
