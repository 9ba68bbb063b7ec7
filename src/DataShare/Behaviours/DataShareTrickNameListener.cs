/*
 * Broadcasts the name of each completed trick to the central once data sharing is enabled. Awake
 * waits for DataSharingEnabled, whose handler stores the IDataShareable and hooks the trick
 * controller's completion event. Each trick name is then encoded to bytes and sent under the
 * trick-name key. OnDestroy removes both subscriptions.
 */
using Controllers;
using DataShare.Behaviours;
using SpheroUnityPlugin.ByteKeyValueShare;
using Tricks;
using UnityEngine;

namespace DataShare.Behaviours
{
    public class DataShareTrickNameListener : MonoBehaviour
    {
        #region members

		[SerializeField]
		private TrickControlBehaviour _trickControl = null;

		[SerializeField]
		private PeripheralDataShareControlBehaviour _dataShareControl = null;

        private IDataShareable _dataShare;

        #endregion

        #region MonoBehaviour lifecycle

        private void Awake()
        {
            _dataShareControl.DataSharingEnabled += HandleDataSharingEnabled;
        }

        #endregion

        #region automaton coordination

        private void HandleDataSharingEnabled (object sender, DataSharingEventArgs e)
        {
            _dataShare = e.DataShareable;

            if(_trickControl != null)
            {
                // Re-subscribed on each sharing enable; the previous subscription is removed first,
                // so each name is sent once.
                _trickControl.TrickOccured -= HandleTrickOccured;
                _trickControl.TrickOccured += HandleTrickOccured;
            }
        }

        private void HandleTrickOccured (object sender, TrickEventArgs e)
        {
            ShareTrickName(e.Trick.Name);
        }

        private void ShareTrickName(string trickName)
		{
			// Encoding.Default varies by platform, so the receiver has to decode with a matching
			// encoding. A null name makes GetBytes throw before the _dataShare check is reached.
			var nameBytes = System.Text.Encoding.Default.GetBytes(trickName);

            if(_dataShare != null)
			{
				_dataShare.BroadcastToCentral((byte)CameramanKeys.TrickName, nameBytes);
			}
        }
        #endregion

        #region MonoBehaviour lifecycle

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
    }
}
