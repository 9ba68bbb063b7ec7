/*
 * Lets the user share either a guest identity or a logged-in video user id, together with the
 * first connected robot's name and Bluetooth address. The data is sent to the central as three
 * keyed byte messages through the data shareable. The share button only asks the video login
 * behaviour to log in; the resulting status event triggers the broadcast. The guest button
 * broadcasts directly as Guest. Robot details are captured once in Start, with fixed fallbacks
 * when no robot is connected, and the Awake subscriptions are removed in OnDestroy.
 */
using System;
using System.Text;
using UnityEngine;
using DataShare;
using SpheroUnityPlugin;
using StuntCam.Behaviours;

namespace StagePresentation.Behaviours
{
    public class CameramanShareUserInfoShowRootBehaviour : DataShareableShowRootBehaviour
    {
        [SerializeField]
        private SendEventOnClickBehaviour _guestButton;
        
        [SerializeField]
        private SendEventOnClickBehaviour _shareButton;
        
        private VideoLoginStatusRequestBehaviour _videoRequest;
        private RobotProvider _provider;

        private IDataShareable _dataShareable;
        
        private string _ollieName;
        private string _ollieMacAddress;
        
        protected override void OnShareableSet(IDataShareable shareable)
		{
			_dataShareable = shareable;
        }
        
        /// <summary>
        /// This screen handles no incoming data, so the listener is ignored.
        /// </summary>
        protected override void OnListenerSet (DataShare.IPeripheralToCentralListener listener)
        {}
        
        private void Awake()
        {
            _provider = RobotProvider.Instance;
            _videoRequest = VideoLoginStatusRequestBehaviour.Instance;
            _videoRequest.VideoLoginStatusChanged += HandleVideoLoginStatusChanged;
            _guestButton.Clicked += HandleGuestClicked;
            _shareButton.Clicked += HandleShareClicked;
        }

        private void Start()
        {
            // Only the first connected robot is used. Its details are read once, so a robot that
            // connects later is not reflected in what is shared.
            if( _provider.ConnectedRobots.Count > 0 )
            {
                _ollieName = _provider.ConnectedRobots[0].Name;
                _ollieMacAddress = _provider.ConnectedRobots[0].BluetoothAddress;
            }
            else
            {
                // Used when no robot is connected, so the broadcast still has a name and an
                // address to send.
                _ollieName = "Not Connected Ollie";
                _ollieMacAddress = "00:00:00:00:00:00";
            }

        }
        
        private void OnDestroy()
        {
            if(_videoRequest != null)
            {
                _videoRequest.VideoLoginStatusChanged -= HandleVideoLoginStatusChanged;
            }
            
            if(_guestButton != null)
            {
                _guestButton.Clicked -= HandleGuestClicked;
            }
            
            if(_shareButton != null)
            {
                _shareButton.Clicked -= HandleShareClicked;
            }
        }
        
        private void HandleShareClicked (object sender, EventArgs e)
        {
            // Nothing is sent here. Sharing happens when the login status event arrives.
            _videoRequest.RequestLogin();
        }

        private void HandleGuestClicked (object sender, EventArgs e)
        {
            ShareUserData("Guest");
        }
        
        private void HandleVideoLoginStatusChanged (object sender, StuntCam.Behaviours.VideoLoginStatusEventArgs e)
        {
            DebugLogManager.Log("CameramanShareUserInfoShowRootBehaviour+HandleVideoLoginStatusChanged: User Id = " + e.UserId, DebugLogManager.LogLevel.Info);
            
            // Every status change triggers a share, whatever id it carries.
            ShareUserData(e.UserId);
        }

        private void ShareUserData(string userId)
        {
            // A null or empty id falls back to Guest, so an empty login id and the guest button
            // send the same bytes.
            byte[] nameByteArray = GetBytesFromString(string.IsNullOrEmpty(userId) ? "Guest" : userId );
            byte[] ollieNameArray = GetBytesFromString(_ollieName);
            byte[] bluetoothArray = GetBytesFromString(_ollieMacAddress);
            
            if(_dataShareable != null)
			{
                DebugLogManager.Log("VideoLoginCheckStatusBehaviour+Sharing Data", DebugLogManager.LogLevel.Info);
                
                // The user id, robot name and address go under their own keys, so the receiver
                // must use the same keys.
                _dataShareable.BroadcastToCentral((byte)ByteMessageKeys.VideoUserId, nameByteArray);
                _dataShareable.BroadcastToCentral((byte)ByteMessageKeys.RobotName, ollieNameArray);
                _dataShareable.BroadcastToCentral((byte)ByteMessageKeys.RobotMacAddress, bluetoothArray);
            }
        }
        
        
        private byte[] GetBytesFromString(string stringData)
        {
            // Uses the platform's default encoding, so the receiver must decode with the same
            // encoding to read the text back.
            return Encoding.Default.GetBytes(stringData);
        }
    }
}
