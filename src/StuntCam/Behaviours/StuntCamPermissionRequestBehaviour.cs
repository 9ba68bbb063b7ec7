/*
 * Reports permission state through a lazily created singleton. GetAuthorizationStatus either
 * raises AuthorizationStatusChanged at once or starts a native request. The native answer comes
 * back through the static ReceivePermissionResponse, which forwards it to the singleton's event.
 * GetCurrentStatus reads the native status on iPhone and the settable EditorAuthorizationStatus on
 * every other platform.
 */
using System;
using UnityEngine;
using AOT;

namespace StuntCam.Behaviours
{	
	/// <summary>
	/// Permission request event arguments.
	/// </summary>
	[Serializable]
	public class PermissionRequestEventArgs : EventArgs
	{
		/// <summary>
		/// Only this flag is set by the change events; they leave Status at its default value.
		/// </summary>
		public bool IsAuthorized {
			get;
			set;
		}
		
		public AuthorizationStatus Status {
			get;
			set;
		}
	}
	
	/// <summary>
	/// A behaviour to request permission to use the camera.
	/// </summary>
	public class StuntCamPermissionRequestBehaviour : LazySingletonBehaviour<StuntCamPermissionRequestBehaviour>, IPermissionRequest
	{
		public event EventHandler<PermissionRequestEventArgs> AuthorizationStatusChanged;
	
		private delegate void PermissionRequestDelegate (bool granted);

		public AuthorizationStatus EditorAuthorizationStatus {
			get;
			set;
		}
		
		/// <summary>
		/// On iPhone, an already authorized status is reported straight away; any other status
		/// starts the native request. In the editor, permission is always reported as granted. On
		/// any other platform nothing is raised.
		/// </summary>
		public void GetAuthorizationStatus ()
		{
			// Only performs the iOS call if the IOS platform....we don't want to call this in the editor
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (GetCurrentStatus () != AuthorizationStatus.Authorized) {
					
					DebugLogManager.Log ("CameraManPermissionRequestBehaviour+RequestPermissions",
						DebugLogManager.LogLevel.Info, 1);
					
					_SVRequestPermissions (ReceivePermissionResponse);
				} else if (AuthorizationStatusChanged != null) {
					AuthorizationStatusChanged (this, new PermissionRequestEventArgs () {
						IsAuthorized = true
					});
				}
			} else if (Application.isEditor) {
				if (AuthorizationStatusChanged != null) {
					AuthorizationStatusChanged (this, new PermissionRequestEventArgs () {
						IsAuthorized = true
					});
				}
			}
		}

		public AuthorizationStatus GetCurrentStatus ()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				DebugLogManager.Log ("CameraManPermissionRequestBehaviour+GetCurrentStatus",
					DebugLogManager.LogLevel.Info, 1);
				
				return _SVCurrentPermissions ();
			} else {
				// Outside iPhone, including the editor, this returns whatever was last assigned to
				// EditorAuthorizationStatus.
				return EditorAuthorizationStatus;
			}
		}

		/// <summary>
		/// Receives the permission response from the outside world.
		/// </summary>
		/// <param name="granted">If set to <c>true</c> granted.</param>
		[MonoPInvokeCallback(typeof(PermissionRequestDelegate))]
		protected static void ReceivePermissionResponse (bool granted)
		{
			DebugLogManager.Log ("CameraManPermissionRequestBehaviour+Permission Response Recieved",
				DebugLogManager.LogLevel.Info, 1);
		
			// The callback is static so native code can call it through the delegate type. It
			// reaches listeners only through the singleton instance and does nothing if that
			// instance or its event has no value.
			if (LazySingletonBehaviour<StuntCamPermissionRequestBehaviour>.Instance != null &&
			    LazySingletonBehaviour<StuntCamPermissionRequestBehaviour>.Instance.AuthorizationStatusChanged != null) {
				
				DebugLogManager.Log ("CameraManPermissionRequestBehaviour+ReceivePermissionResponse: Sending Authorization Changed Message: Authorized?" + granted,
					DebugLogManager.LogLevel.Info, 1);
				
				LazySingletonBehaviour<StuntCamPermissionRequestBehaviour>.Instance.
					AuthorizationStatusChanged
					(LazySingletonBehaviour<StuntCamPermissionRequestBehaviour>.Instance,
					new PermissionRequestEventArgs () {
					IsAuthorized = granted
				});
				
			}
		}
		
		private static void _SVRequestPermissions (PermissionRequestDelegate grantedCallback)
		{
		}
		
		private static AuthorizationStatus _SVCurrentPermissions ()
		{
			return AuthorizationStatus.Denied;
		}
	}
}
