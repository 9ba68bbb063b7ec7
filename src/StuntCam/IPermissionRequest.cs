/*
 * GetCurrentStatus returns the authorization status directly, while GetAuthorizationStatus returns
 * nothing and AuthorizationStatusChanged carries status changes.
 */
using System;
using StuntCam.Behaviours;
namespace StuntCam
{
    public interface IPermissionRequest
    {
        event EventHandler<PermissionRequestEventArgs> AuthorizationStatusChanged;
        void GetAuthorizationStatus();
        AuthorizationStatus GetCurrentStatus();
    }
}
