/*
 * Turns countdown messages from the central into CountdownChanged events. It listens to the
 * data-share control's ReceivedData from Awake until OnDestroy and reacts only to the countdown
 * key.
 */
using System;
using DataShare.Behaviours;
using SpheroUnityPlugin.ByteKeyValueShare;
using UnityEngine;

namespace StuntCam.Behaviours
{
    public class CameramanCountdownBehaviour : MonoBehaviour
    {
        #region Members

        [SerializeField]
        private PeripheralDataShareControlBehaviour _dataShareControl = null;

        #endregion
        #region events
        public event EventHandler<CameramanCountdownEventArgs> CountdownChanged;
        #endregion
        #region MonoBehaviour lifecycle

        private void Awake()
        {
            _dataShareControl.ReceivedData += HandleReceivedData;
        }

        private void OnDestroy()
        {
            if(_dataShareControl != null)
            {
                _dataShareControl.ReceivedData -= HandleReceivedData;
            }
        }

        #endregion

        #region peripheral interaction

        private void HandleReceivedData (object sender, ReceivedMessageEventArgs e)
        {
            if(e.Key == (byte)CameramanKeys.CountdownValue)
            {
                // Only the first byte is read, which gives counts from 0 to 255; an empty value
                // throws IndexOutOfRangeException.
                var value = (int)e.Value[0];

                if(CountdownChanged != null)
                {
                    CountdownChanged(this, new CameramanCountdownEventArgs{ CurrentCount = value });
                }
            }
        }

        #endregion
    }

    [Serializable]
    public sealed class CameramanCountdownEventArgs : EventArgs
    {
        /// <summary>
        /// The value as received. CountdownImageBehaviour shows a digit only for 1 to 3 and treats
        /// 0 or anything larger as no digit.
        /// </summary>
        public int CurrentCount { get; set; }
    }
}
