/*
 * Sends the user id, robot name and robot address to the central over a data share link. Awake
 * takes the robot provider and the video login request singleton and subscribes to
 * data-sharing-enabled and login-checked events. Start records the first connected robot's name
 * and address, or fixed placeholders when none is connected. The data-sharing handler stores the
 * shareable. When a login check reports a logged-in user, the three values are encoded and
 * broadcast, but only if data sharing was enabled beforehand; otherwise they are not sent.
 */
using System;
using System.Text;
using UnityEngine;
using SpheroUnityPlugin;
using DataShare.Behaviours;
using StuntCam.Behaviours;

namespace DataShare.Behaviours
{
	public class VideoLoginCheckStatusBehaviour : MonoBehaviour
	{
		private const string Tag = "VideoLoginCheckStatusBehaviour+";

		[SerializeField]
		private PeripheralDataShareControlBehaviour _controlBehaviour;
		private VideoLoginStatusRequestBehaviour _videoRequest;
		private RobotProvider _provider;

		private void Awake ()
		{
			_provider = RobotProvider.Instance;
			_videoRequest = LazySingletonBehaviour<VideoLoginStatusRequestBehaviour>.Instance;
			_controlBehaviour.DataSharingEnabled += HandleDataSharingEnabled;
			// The login request comes from a lazy singleton, so it is created on first access if
			// it does not already exist.
			_videoRequest.VideoLoginAuthorizationChecked += HandleVideoLoginStatusAlreadyAuthorized;
		}

		private void OnDestroy ()
		{
			if (_videoRequest != null)
			{
				_videoRequest.VideoLoginAuthorizationChecked -= HandleVideoLoginStatusAlreadyAuthorized;
			}
			if (_controlBehaviour != null)
			{
				_controlBehaviour.DataSharingEnabled -= HandleDataSharingEnabled;
			}
		}

		private void HandleDataSharingEnabled (object sender, DataSharingEventArgs e)
		{
			// Only the latest shareable is kept; each new enable replaces the earlier one.
			_dataShareable = e.DataShareable;
		}

		private void HandleVideoLoginStatusAlreadyAuthorized (object sender, VideoLoginStatusEventArgs e)
		{
			if (e.IsLoggedIn)
			{
				DebugLogManager.Log (Tag + "Got Authorized Message", DebugLogManager.LogLevel.Info);
				string id = _videoRequest.GetUserId ();
				ShareUserData (id);
			}
		}

		private void Start ()
		{
			// _provider comes from Awake, so Start runs after it has been set.
			if (_provider.ConnectedRobots.Count > 0)
			{
				_ollieName = _provider.ConnectedRobots [0].Name;
				_ollieMacAddress = _provider.ConnectedRobots [0].BluetoothAddress;
			}
			else
			{
				_ollieName = "Not Connected Ollie";
				_ollieMacAddress = "00:00:00:00:00:00";
			}
		}

		private void ShareUserData (string userId)
		{
			// A null or empty user id is sent as "Guest".
			byte[] preparedUserId = GetBytesFromString (String.IsNullOrEmpty (userId) ? "Guest" : userId);
			byte[] preparedOllieName = GetBytesFromString (_ollieName);
			byte[] preparedOllieMacAddress = GetBytesFromString (_ollieMacAddress);
			if (_dataShareable != null)
			{
				DebugLogManager.Log (Tag + "Sharing Data", DebugLogManager.LogLevel.Info);
				// The user id, robot name and robot address go under their own keys; the central
				// must use the same keys.
				_dataShareable.BroadcastToCentral ((byte)ByteMessageKeys.VideoUserId, preparedUserId);
				_dataShareable.BroadcastToCentral ((byte)ByteMessageKeys.RobotName, preparedOllieName);
				_dataShareable.BroadcastToCentral ((byte)ByteMessageKeys.RobotMacAddress, preparedOllieMacAddress);
			}
		}

		private byte[] GetBytesFromString (string stringData)
		{
			// Encoding.Default is the platform's default encoding, so the central has to decode
			// with a matching encoding.
			return Encoding.Default.GetBytes (stringData);
		}

		/// <summary>
		/// Stays null until a data-sharing-enabled event arrives, which blocks broadcasting.
		/// </summary>
		private IDataShareable _dataShareable;
		private string _ollieName;
		private string _ollieMacAddress;
	}
}
