/*
 * Tells the central when a drift trick begins and ends. After DataSharingEnabled supplies the
 * IDataShareable, the behaviour subscribes to the trick controller's start and completion events.
 * A drift start sends DriftStatus.Begin and a drift completion sends DriftStatus.End, each as a
 * single byte under the drift-status key. Other trick types are ignored.
 */
using System;
using SpheroUnityPlugin.ByteKeyValueShare;
using Tricks;
using UnityEngine;

namespace DataShare.Behaviours
{
    public class DataShareDriftListener : MonoBehaviour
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

        private void OnDestroy()
        {
            if(_trickControl != null)
            {
                _trickControl.TrickStarted -= HandleTrickStarted;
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
                // Handlers are removed before being added, so a repeated enable does not double
                // the messages.
                _trickControl.TrickStarted -= HandleTrickStarted;
                _trickControl.TrickOccured -= HandleTrickOccured;
                _trickControl.TrickStarted += HandleTrickStarted;
                _trickControl.TrickOccured += HandleTrickOccured;
            }
        }

        private void ShareDrift(int driftStatus)
        {
            if(_dataShare != null)
			{
				// The status is cast to one byte, so only its low eight bits are sent; nothing is
				// sent before sharing has been enabled.
				_dataShare.BroadcastToCentral((byte)CameramanKeys.DriftStatus, new byte[] { (byte)driftStatus });
			}
		}

        private void HandleTrickStarted (object sender, TrickEventArgs e)
        {
            if(e.Trick.Type == Trick.TrickType.Drift)
            {
                ShareDrift((int)DriftStatus.Begin);
            }
        }

        private void HandleTrickOccured (object sender, TrickEventArgs e)
        {
            if(e.Trick.Type == Trick.TrickType.Drift)
            {
                ShareDrift((int)DriftStatus.End);
            }
        }

        #endregion
    }
}
