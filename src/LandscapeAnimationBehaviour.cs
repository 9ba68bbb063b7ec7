/*
 * Shows the assigned animation object only while the device is in either landscape orientation. It
 * follows the change event of the shared orientation singleton.
 */
using UnityEngine;

public class LandscapeAnimationBehaviour : MonoBehaviour
{
	[SerializeField]
	private GameObject _animationObject;
	
	private DeviceOrientationBehaviour _orientationBehaviour;
	
	void Awake()
	{
		_orientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
		_orientationBehaviour.OrientationChanged += HandleOrientationChanged;
		// The object starts active before any orientation event arrives and stays shown until the
		// first change says otherwise.
		ActivateProperAnimations(true);
	}
	
	private void HandleOrientationChanged (object sender, OrientationChangedEventArgs e)
	{
		// Every other orientation hides the object, including portrait, face up, face down and
		// unknown.
		if(e.CurrentOrientation == DeviceOrientation.LandscapeLeft || e.CurrentOrientation == DeviceOrientation.LandscapeRight)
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
	
	void OnDestroy()
	{
		_orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
	}
}
