/*
 * Condition met when the current-permission reporter responds with an Authorized status; every
 * other response leaves it unmet. It subscribes in the constructor and unsubscribes in
 * CleanupConditions.
 */
using StuntCam.Behaviours;

namespace StagePresentation.Conditions 
{
	public class OnPermissionsAlreadyAccepted : AbstractCondition 
	{
		private ICurrentPermissionReporter _permissionRequest;
		public OnPermissionsAlreadyAccepted(ICurrentPermissionReporter permissionRequest, int resolutionCode = 0) : base (resolutionCode)
		{
			_permissionRequest = permissionRequest;
			_permissionRequest.PermissionRequestResponded += HandlePermissionRequestResponded;
		}

		void HandlePermissionRequestResponded (object sender, PermissionRequestEventArgs e)
		{
			if (e.Status == AuthorizationStatus.Authorized)
			{
				Evaluate ();
			}
		}

		protected override void CleanupConditions ()
		{
			if (_permissionRequest != null) 
			{
				_permissionRequest.PermissionRequestResponded -= HandlePermissionRequestResponded;					
			}
		}	
	}
}
