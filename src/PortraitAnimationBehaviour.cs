/*
 * Shows the assigned animation object only while the device is in either portrait orientation. It
 * follows the change event of the shared orientation singleton.
 */
using UnityEngine;

public class PortraitAnimationBehaviour : MonoBehaviour
{
	[SerializeField]
	private GameObject _animationObject;
	
	private DeviceOrientationBehaviour _orientationBehaviour;
	
	#region Intialization
	void Awake()
	{
		_orientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
		_orientationBehaviour.OrientationChanged += HandleOrientationChanged;
		// The object starts active before any orientation event arrives and stays shown until the
		// first change says otherwise.
		ActivateProperAnimations(true);
	}
	
	void Start()
	{
	}
	
	void OnDestroy()
	{
		_orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
	}
	#endregion
	
	private void HandleOrientationChanged (object sender, OrientationChangedEventArgs e)
	{
		// Every other orientation hides the object, including landscape, face up, face down and
		// unknown.
		if(e.CurrentOrientation == DeviceOrientation.Portrait || e.CurrentOrientation == DeviceOrientation.PortraitUpsideDown)
		{
			ActivateProperAnimations(true);
		}
		else
		{
			ActivateProperAnimations(false);
		}
	}

	private void ActivateProperAnimations(bool shouldBeActive)
	{
		_animationObject.SetActive(shouldBeActive);
	}
}
