using System;
using UnityEngine;

/// <summary>
/// Carries the device orientation that was just reported.
/// </summary>
public class OrientationChangedEventArgs : EventArgs
{
	public DeviceOrientation CurrentOrientation { get; set; }
}
