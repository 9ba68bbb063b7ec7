/*
 * Puts the shared orientation monitor into a forced lock when LockOrientation is called, and
 * releases that lock the next time the connection control reports that it has initialized. The
 * _forced flag records that this component took the lock, so an initialization with no earlier
 * LockOrientation call leaves the monitor alone.
 */
using UnityEngine;

using Connection;

public class LockOrientationOnFirmwareUpdateBehaviour : MonoBehaviour
{
	#region Fields

	//Editor exposed
	[SerializeField] ConnectionControlBehaviour _connectionControl;
	[SerializeField] DeviceOrientation _lockToOrientation;

	//Private
	bool _forced;
	DeviceOrientationBehaviour _orientation;

	#endregion

	#region First call

	void Awake()
	{
		_connectionControl.Initialized += HandleInitialized;

		_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
	}

	#endregion

	#region Unsubscription

	void OnDestroy ()
	{
		_connectionControl.Initialized -= HandleInitialized;
	}

	#endregion
	
	#region Firmware update
	void HandleInitialized (object sender, System.EventArgs e)
	{
		if(_forced)
		{
			_orientation.RemoveForceLock();
		}
	}
	
	public void LockOrientation()
	{
		_forced = true;
		_orientation.ForceLock();
	}
	#endregion
}
