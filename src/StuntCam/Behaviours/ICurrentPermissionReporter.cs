/*
 * Raises an event when a permission request gets its response.
 */
using System;
namespace StuntCam.Behaviours
{
    public interface ICurrentPermissionReporter
    {
        event EventHandler<PermissionRequestEventArgs> PermissionRequestResponded;
    }
}
