/*
 * Condition met once a permission request reports itself authorized. Each report from the click
 * monitor asks the request for its authorization status. The resulting AuthorizationStatusChanged
 * event calls Evaluate only when IsAuthorized is true, and CleanupConditions removes both
 * subscriptions.
 */
using StagePresentation.Monitors;
using StuntCam;
using StuntCam.Behaviours;
using System;

namespace StagePresentation.Conditions
{
    public class OnPermissionRequestAuthorized : AbstractCondition
    {
        private IPermissionRequest _permissionRequest;
        private IMonitor _clickMonitor;

        public OnPermissionRequestAuthorized(IPermissionRequest permissionRequest, IMonitor clickMonitor, int resolutionCode = 0) : base(resolutionCode)
        {
            _permissionRequest = permissionRequest;
            _permissionRequest.AuthorizationStatusChanged += HandleAuthorizationStatusChanged;

            _clickMonitor = clickMonitor;
            _clickMonitor.Reported += HandleReported;
        }

        private void HandleReported(object sender, EventArgs e)
        {
            // Any returned value is ignored; the condition reacts only to the
            // AuthorizationStatusChanged event that follows.
            _permissionRequest.GetAuthorizationStatus();
        }

        void HandleAuthorizationStatusChanged(object sender, PermissionRequestEventArgs e)
        {
            if (e.IsAuthorized)
            {
                Evaluate();
            }
        }

        protected override void CleanupConditions()
        {
            if (_clickMonitor != null)
            {
                _clickMonitor.Reported -= HandleReported;
            }

            if (_permissionRequest != null)
            {
                _permissionRequest.AuthorizationStatusChanged -= HandleAuthorizationStatusChanged;
            }
        }
    }
}
