/*
 * Sends the airtime of each completed trick to the central once data sharing has started. Awake
 * listens only for DataSharingEnabled; that handler keeps the IDataShareable it carries and only
 * then subscribes to the trick controller, so tricks that happen before sharing begins are not
 * reported. Each airtime above a threshold is converted to whole milliseconds and broadcast under
 * the airtime key.
 */
using System;
using Controllers;
using SpheroUnityPlugin.ByteKeyValueShare;
using Tricks;
using UnityEngine;

namespace DataShare.Behaviours
{
    public class DataShareAirTrickListener : MonoBehaviour
    {
        #region members

		[SerializeField]
		private TrickControlBehaviour _trickControl = null;

		[SerializeField]
		private PeripheralDataShareControlBehaviour _dataShareControl = null;

		/// <summary>
		/// Airtime has to be strictly greater than this to be sent; with the default of 0,
		/// zero-length airtimes are dropped.
		/// </summary>
		[SerializeField]
		private float _minimumAirtimeToReport = 0.0f;

        private IDataShareable _dataShare;

        #endregion

        #region MonoBehaviour lifecycle

        private void Awake()
        {
            _dataShareControl.DataSharingEnabled += HandleDataSharingEnabled;
        }

        private void OnDestroy()
        {
            if(_trickControl != null)
            {
                _trickControl.TrickOccured -= HandleTrickOccured;
            }

            if(_dataShareControl != null)
            {
                _dataShareControl.DataSharingEnabled -= HandleDataSharingEnabled;
            }
        }

        #endregion

        #region automaton coordination

        private void HandleDataSharingEnabled (object sender, DataSharingEventArgs e)
        {
            _dataShare = e.DataShareable;

            if(_trickControl != null)
            {
                // Trick events are subscribed only once sharing is on; the previous subscription is
                // removed first, so a second enable does not add the handler twice.
                _trickControl.TrickOccured -= HandleTrickOccured;
                _trickControl.TrickOccured += HandleTrickOccured;
            }
        }

        private void HandleTrickOccured (object sender, TrickEventArgs e)
        {
            ShareAirtime(e.Trick.AirTime);
        }

        private void ShareAirtime(float airTime)
        {
            if(AirtimeIsSignificant(airTime))
            {
                var value = GetBytesFromAirTime(airTime);

                if(_dataShare != null)
				{
					_dataShare.BroadcastToCentral((byte)CameramanKeys.AirtimeValue, value);
				}
			}
        }

        private bool AirtimeIsSignificant(float airTime)
        {
            return airTime > _minimumAirtimeToReport;
        }

        private byte[] GetBytesFromAirTime(float airTime)
        {
			// transform from float to short, using milliseconds and truncating floating-point errors
			var airtimeAsShort = (short)(airTime * 1000.0f);
			// For example, 1.2345 s becomes 1234.5 and is truncated to 1234; the two bytes come
			// out in the machine's byte order. Above 32.767 s the value no longer fits a short,
			// and the result of the cast is then unspecified.
			var bytes = BitConverter.GetBytes(airtimeAsShort);

            return bytes;
        }

        #endregion
    }
}
