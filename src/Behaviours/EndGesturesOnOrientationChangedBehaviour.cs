/*
 * Ends the running gestures in the assigned gesture area whenever the device orientation changes.
 * The orientation singleton is fetched in Awake, subscribed to in Start and unsubscribed from in
 * OnDestroy. If no gesture area is assigned, the handler does nothing.
 */
using UnityEngine;

namespace Behaviours {

public class EndGesturesOnOrientationChangedBehaviour : MonoBehaviour
{
	private DeviceOrientationBehaviour _orientationBehaviour;
	
	[SerializeField] private GestureAreaBehaviour _gestureAreaBehaviour;
	
	private void Awake()
	{
		_orientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
	}
	
	private void Start()
	{
		_orientationBehaviour.OrientationChanged += HandleOrientationChanged;
	}
	
	private void OnDestroy()
	{
		_orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
	}
	
	private void HandleOrientationChanged (object sender, OrientationChangedEventArgs e)
	{
		if (_gestureAreaBehaviour != null) {
			_gestureAreaBehaviour.EndGestures();
		}
	}
	
}
}
