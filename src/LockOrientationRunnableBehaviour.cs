/*
 * Locks the device orientation when run. If the last good orientation is not in the supported
 * list, it forces the configured default orientation. It can also remove the lock when it is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockOrientationRunnableBehaviour : AbstractRunnableBehaviour
{
    [SerializeField] private List<DeviceOrientation> _supportedOrientations;
    [SerializeField] private bool _unlockOnDestroy;

    [Tooltip("If the current orientation is not supported, we will force this one.")]
    [SerializeField] private DeviceOrientation _defaultLockOrientation;

    private SettingsController _settings;
    private DeviceOrientationBehaviour _orientation;

    private void Awake()
    {
         _orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
    }

	public override void Run ()
	{
        _orientation.ForceLock();
        // Unknown as the default turns the fallback off. For example, with Portrait as the only
        // supported orientation, a last good orientation of LandscapeLeft and a default of
        // Portrait, the device is forced to Portrait.
        if (_defaultLockOrientation != DeviceOrientation.Unknown
            && !_supportedOrientations.Contains(_orientation.LastGoodOrientation))
        {
            _orientation.ForceOrientation(_defaultLockOrientation);
        }
 	}

    private void OnDestroy()
    {
        // Without this flag the lock stays in place after this object is gone.
        if (_unlockOnDestroy)
        {
            _orientation.RemoveForceLock();
        }
    }
}
