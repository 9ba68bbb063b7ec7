/*
 * A permission prompt for a data-sharing session. The yes and no buttons broadcast a true or false
 * permission response through the data shareable, and incoming DeviceName messages from the
 * peripheral listener replace the label text. The base class supplies the shareable and the
 * listener through the two override hooks. Subscriptions made in Awake and when the listener is
 * set are removed in OnDestroy.
 */
using System;
using System.Text;
using UnityEngine;
using DataShare;
using SpheroUnityPlugin.ByteKeyValueShare;

namespace StagePresentation.Behaviours
{
    public class CameramanPermissionShowRootBehaviour : DataShareableShowRootBehaviour
    {
        [SerializeField]
        private SendEventOnClickBehaviour _yesButton;
        
        [SerializeField]
        private SendEventOnClickBehaviour _noButton;

		[SerializeField]
		private UILabel _label;
		
		[SerializeField]
		private string _defaultText;
        
        private IDataShareable _dataShare;
        private DataShare.IPeripheralToCentralListener _peripheralListener;

        protected override void OnShareableSet(IDataShareable shareable)
		{
			_dataShare = shareable;
        }
        
        protected override void OnListenerSet (DataShare.IPeripheralToCentralListener listener)
        {
            _peripheralListener = listener;
            // OnDestroy unsubscribes only from the listener stored last.
            _peripheralListener.ReceivedData += HandleReceivedData;
        }

        private void HandleReceivedData (object sender, ReceivedMessageEventArgs e)
        {
            // The DeviceName key carries the display name, which is decoded with the platform's
            // default encoding.
            if(e.Key == (byte)ByteMessageKeys.DeviceName)
            {
                string nameStr = System.Text.Encoding.Default.GetString(e.Value);

                if(_label != null)
                {
                    _label.text = nameStr;
                }
            }
        }
        
        private void Awake()
        {
            _yesButton.Clicked += HandleYesButtonClicked;
            _noButton.Clicked += HanldeNoButtonClicked;
        }

		private void Start()
		{
			if( _label != null )
			{
				// The label's current text is used as a format string, with the default text as
				// {0}. For example, "Allow {0}?" with "a nearby device" gives "Allow a nearby
				// device?".
				_label.text = string.Format(_label.text, _defaultText);
			}
		}
        
        private void OnDestroy()
        {
            if (_yesButton != null)
            {
                _yesButton.Clicked -= HandleYesButtonClicked;
            }
            
            if (_noButton != null)
            {
                _noButton.Clicked -= HanldeNoButtonClicked;
            }
            
            if (_peripheralListener != null)
            {
                _peripheralListener.ReceivedData -= HandleReceivedData;
            }
        }
		
		private void HandleYesButtonClicked(object sender, EventArgs e)
		{
			// This stays null until the base class supplies the shareable, so a click before then
			// sends nothing.
			if(_dataShare != null)
            {
				_dataShare.BroadcastPermissionResponse(true);
			}
		}
		
		private void HanldeNoButtonClicked(object sender, EventArgs e)
		{
			if(_dataShare != null)
            {
				_dataShare.BroadcastPermissionResponse(false);
			}
		}
    }
}
