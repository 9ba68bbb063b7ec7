/*
 * Rolls this object's local rotation about the z axis to 270 degrees while the device is in
 * landscape left, and back to 0 for every other reported orientation. It is driven by the shared
 * orientation monitor's change event.
 */
using UnityEngine;

public class RotateObjectInLandScapeLeftBehaviour : MonoBehaviour 
{
	#region Fields

	DeviceOrientationBehaviour _orientation;
	#endregion

	#region First call

	void Awake ()
	{
		_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
		_orientation.OrientationChanged += HandleOrientationChanged;
	}

	void OnDestroy ()
	{
		if(_orientation != null)
		{
			_orientation.OrientationChanged -= HandleOrientationChanged;
		}
	}
	
	#endregion

	#region Event handlers

	void HandleOrientationChanged (object sender, OrientationChangedEventArgs e)
	{
		if(e.CurrentOrientation == DeviceOrientation.LandscapeLeft)
		{
			SetRotation(270f);
		}
		else
		{
			SetRotation(0f);
		}
	}

	#endregion

	#region Rotation

	void SetRotation (float degrees)
	{
		// The euler angles are copied, changed and written back, so x and y stay as they are and
		// only z is replaced.
		Vector3 localRotation = transform.localEulerAngles;
		localRotation.z = degrees;
		
		transform.localEulerAngles = localRotation;
	}

	#endregion
}
