/*
 * Condition met when the current-permission reporter responds with a NotDetermined status;
 * responses with any other status are ignored. It belongs to a set of conditions on the same
 * PermissionRequestResponded event, each filtering for a different status, so several can share
 * one reporter.
 */
using StuntCam.Behaviours;

namespace StagePresentation.Conditions
{
    public class OnPermissionsNotDetermined : AbstractCondition
    {
        private ICurrentPermissionReporter _permissionRequest;

        public OnPermissionsNotDetermined(ICurrentPermissionReporter permissionRequest, int resolutionCode = 0) : base (resolutionCode)
        {
            _permissionRequest = permissionRequest;
            _permissionRequest.PermissionRequestResponded += HandlePermissionRequestResponded;
        }

        void HandlePermissionRequestResponded (object sender, PermissionRequestEventArgs e)
        {
            if (e.Status == AuthorizationStatus.NotDetermined)
            {
                Evaluate();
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
