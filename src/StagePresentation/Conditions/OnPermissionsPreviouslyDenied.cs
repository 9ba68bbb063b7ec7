/*
 * Condition met when the current-permission reporter responds with a Denied status. It names the
 * StuntCam.Behaviours types in full instead of importing them. The handler checks every response
 * and calls Evaluate only for Denied, and CleanupConditions removes the subscription so later
 * responses no longer reach it.
 */
using StagePresentation.Monitors;

namespace StagePresentation.Conditions
{
    public class OnPermissionsPreviouslyDenied : AbstractCondition
    {
        private StuntCam.Behaviours.ICurrentPermissionReporter _permissionRequest;

        public OnPermissionsPreviouslyDenied(StuntCam.Behaviours.ICurrentPermissionReporter permissionRequest, int resolutionCode = 0) : base(resolutionCode)
        {
            _permissionRequest = permissionRequest;
            _permissionRequest.PermissionRequestResponded += HandlePermissionRequestResponded;
        }

        private void HandlePermissionRequestResponded(object sender, StuntCam.Behaviours.PermissionRequestEventArgs e)
        {
            if (e.Status == StuntCam.Behaviours.AuthorizationStatus.Denied)
            {
                Evaluate();
            }
        }

        protected override void CleanupConditions()
        {
            if (_permissionRequest != null)
            {
                _permissionRequest.PermissionRequestResponded -= HandlePermissionRequestResponded;
            }
        }
    }
}
