/*
 * Opens a native view through one parameterless call.
 */
using UnityEngine;

namespace NativeViews
{
    public interface INativeViewLauncher
    {
        void LaunchView();
    }
}
