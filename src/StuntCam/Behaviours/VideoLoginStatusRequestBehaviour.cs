using System;
using UnityEngine;
using AOT;
using MiniJSON;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// Video login status event arguments.
	/// </summary>
	[Serializable]
	public sealed class VideoLoginStatusEventArgs : EventArgs
	{
		public bool IsLoggedIn {
			get;
			set;
		}
		
		public string UserId {
			get;
			set;
		}
	}

	/// <summary>
	/// A behaviour to request status of custom video login.
	/// </summary>
	public class VideoLoginStatusRequestBehaviour : LazySingletonBehaviour<VideoLoginStatusRequestBehaviour>, IVideoLoginListener
	{
		public event EventHandler<VideoLoginStatusEventArgs> VideoLoginStatusChanged;
		public event EventHandler<VideoLoginStatusEventArgs> VideoLoginAuthorizationChecked;
		
		public delegate void UserReturnedFromLoginDelegate (bool isLoggedIn, string userId);

		/// <summary>
		/// Attempts to log in if possible, else it shows the login view
		/// </summary>
		public void RequestLogin ()
		{
			// When not logged in, the result comes later through UserDidReturnFromLogin.
			if (!UserIsLoggedIn ()) {
				
				ShowVideoLoginView ();
			} else {
				
				string userId = _GetUserId();
				
				DebugLogManager.Log ("VideoLoginStatusRequestBehaviour+RequestLogin: User Already Logged in!  User Id: " + userId,
					DebugLogManager.LogLevel.Info, 1);
				
				if (VideoLoginStatusChanged != null) {
						
					DebugLogManager.Log ("VideoLoginStatusRequestBehaviour+Sending Login Status Changed Message",
						DebugLogManager.LogLevel.Info, 1);
				
					// Raised through the singleton instance, so it reaches that instance's
					// listeners.
					LazySingletonBehaviour<VideoLoginStatusRequestBehaviour>
					.Instance.VideoLoginStatusChanged (this, new VideoLoginStatusEventArgs () {
						IsLoggedIn = true,
						UserId = userId
					});
				}
			}
		}

		/// <summary>
		/// Checks the current login if possible, this does not call the event
		/// </summary>
		public void CheckCurrentLoginStatus ()
		{
			// Always raises VideoLoginAuthorizationChecked, never VideoLoginStatusChanged, with an
			// empty user id in both cases.
			if (UserIsLoggedIn ()) {
				
				if (VideoLoginAuthorizationChecked != null) {
			
					LazySingletonBehaviour<VideoLoginStatusRequestBehaviour>
						.Instance.VideoLoginAuthorizationChecked(this, new VideoLoginStatusEventArgs () {
						IsLoggedIn = true,
						UserId = string.Empty
					});
				}
			} else {
				if (VideoLoginAuthorizationChecked != null) {
						
					LazySingletonBehaviour<VideoLoginStatusRequestBehaviour>
					.Instance.VideoLoginAuthorizationChecked (this, new VideoLoginStatusEventArgs () {
						IsLoggedIn = false,
						UserId = string.Empty
					});
				}
			}
		}

		/// <summary>
		/// Gets the user identifier.
		/// </summary>
		/// <returns>The user identifier.</returns>
		public string GetUserId ()
		{
			return _GetUserId ();
		}
		
		/// <summary>
		/// Determines if the user is logged in or not
		/// </summary>
		/// <returns><c>true</c> if this user is logged in; otherwise, <c>false</c>.</returns>
		public bool UserIsLoggedIn ()
		{
			// Outside the iOS player the user is always reported as logged out.
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return _CurrentVideoLoginStatus ();
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Shows the video login view.  Receives a callback to UserDidReturnFromLogin later
		/// </summary>
		private static void ShowVideoLoginView ()
		{
			// Only the iOS player shows the native view; elsewhere the request is just logged and
			// no callback ever comes.
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				
				DebugLogManager.Log ("VideoLoginStatusRequestBehaviour+ShowVideoLoginView",
					DebugLogManager.LogLevel.Info, 1);
				
				_ShowVideoLoginView (UserDidReturnFromLogin);
			} else {
				
				DebugLogManager.Log ("VideoLoginStatusRequestBehaviour+ShowVideoLoginView: Not Implemented on this platform",
					DebugLogManager.LogLevel.Info, 1);
			}
		}
		
		/// <summary>
		/// Users returned from attempting to login
		/// </summary>
		/// <param name="isLoggedIn">If set to <c>true</c>, the user is logged in.</param>
		/// <param name="userId">If set to the userId.</param>
		/// <remarks>
		/// This receives a callback from _ShowVideoLoginView. This also sends a message onto the 
		/// VideoLoginStatusChanged event when it is finished.
		/// </remarks>
		[MonoPInvokeCallback(typeof(UserReturnedFromLoginDelegate))]
		protected static void UserDidReturnFromLogin (bool isLoggedIn, string userId)
		{
			DebugLogManager.Log ("VideoLoginStatusRequestBehaviour+UserDidReturnFromLogin: IsLoggedIn = " + isLoggedIn + " User Id = " + userId,
				DebugLogManager.LogLevel.Info, 1);
		
			// The result is dropped if the singleton is gone or has no listeners.
			if (LazySingletonBehaviour<VideoLoginStatusRequestBehaviour>.Instance != null &&
			    LazySingletonBehaviour<VideoLoginStatusRequestBehaviour>.Instance.VideoLoginStatusChanged != null) {
				
				LazySingletonBehaviour<VideoLoginStatusRequestBehaviour>.Instance.VideoLoginStatusChanged
					(LazySingletonBehaviour<VideoLoginStatusRequestBehaviour>.Instance,
					new VideoLoginStatusEventArgs () {
					IsLoggedIn = isLoggedIn,
					UserId = userId
				});
			}
		}
		
		private static bool _CurrentVideoLoginStatus ()
		{
			return false;
		}

		private static void _ShowVideoLoginView (UserReturnedFromLoginDelegate loginCallback)
		{
		}
		
		private static string _GetUserId ()
		{
			return null;
		}
	}
}
