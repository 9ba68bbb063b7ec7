/*
 * Condition that calls Evaluate whenever the permission request reports a status change that is
 * not authorized; authorized reports are ignored. Unlike the authorized counterpart, it never
 * queries the status itself and only waits for reports triggered elsewhere. CleanupConditions
 * drops the subscription.
 */
using StuntCam.Behaviours;
using StuntCam;

namespace StagePresentation.Conditions
{
    public class OnPermissionRequestNotAuthorized : AbstractCondition
    {
        private IPermissionRequest _permissionRequest;

        public OnPermissionRequestNotAuthorized(IPermissionRequest permissionRequest, int resolutionCode = 0) : base(resolutionCode)
        {
            _permissionRequest = permissionRequest;
            _permissionRequest.AuthorizationStatusChanged += HandleAuthorizationStatusChanged;
        }

        void HandleAuthorizationStatusChanged (object sender, PermissionRequestEventArgs e)
        {
            if (!e.IsAuthorized)
            {
                Evaluate();
            }
        }

        protected override void CleanupConditions()
        {
            if (_permissionRequest != null)
            {
                _permissionRequest.AuthorizationStatusChanged -= HandleAuthorizationStatusChanged;
            }
        }
    }
}
