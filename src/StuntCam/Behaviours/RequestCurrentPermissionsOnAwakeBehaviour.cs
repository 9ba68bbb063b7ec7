using System;
using UnityEngine;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// Request current permissions on awake behaviour.
	/// </summary>
	public class RequestCurrentPermissionsOnAwakeBehaviour : MonoBehaviour, ICurrentPermissionReporter
	{
		public event EventHandler<PermissionRequestEventArgs> PermissionRequestResponded;
		
		private StuntCamPermissionRequestBehaviour _permissionRequestor;
		
		private void Awake ()
		{
			_permissionRequestor = StuntCamPermissionRequestBehaviour.Instance;
		}
		
		private void Start ()
		{
			// Requested in Start so listeners that subscribe in Awake receive the report.
			RequestPermissions ();
		}
		
		/// <summary>
		/// Gets the current permission status and reports it to the listeners.
		/// </summary>
		private void RequestPermissions ()
		{
			// Only Status is set on the event; IsAuthorized keeps its default false.
			AuthorizationStatus status = _permissionRequestor.GetCurrentStatus ();
			
			// With no listeners the status is read but not reported.
			if (PermissionRequestResponded != null) {
				
				DebugLogManager.Log ("RequestCurrentPermissionsOnClickBehaviour+Responding",
					DebugLogManager.LogLevel.Info, 1);
			
				PermissionRequestResponded (this, new PermissionRequestEventArgs () {
					Status = status
				});
			}
		}
	}
}
