/*
 * Allows full trick detection only while the device lies in either landscape orientation, and
 * otherwise drops the linked trick control to drift-and-air mode. Awake fetches the shared
 * orientation source. Start applies its last good orientation and subscribes to changes. OnDestroy
 * unsubscribes if the source is still there.
 */
using UnityEngine;

namespace Behaviours
{
	public class EnableTricksByOrientationBehaviour : MonoBehaviour
	{
		DeviceOrientationBehaviour _orientation;
		[SerializeField]
		TrickControlBehaviour _trickControl;

		void Awake ()
		{
			_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
		}

		void Start ()
		{
			_orientation.OrientationChanged += HandleOrientationChanged;
			
			// Applies the current orientation straight away, so the mode is right before any
			// change event arrives.
			EnableTricksByOrientation(_orientation.LastGoodOrientation);
		}

		void OnDestroy()
		{
			if(_orientation != null)
			{
				_orientation.OrientationChanged -= HandleOrientationChanged;
			}
		}

		void HandleOrientationChanged (object sender, OrientationChangedEventArgs e)
		{
			DeviceOrientation orientation = e.CurrentOrientation;
			EnableTricksByOrientation(orientation);
		}

		void EnableTricksByOrientation (DeviceOrientation o)
		{
			_trickControl.AreTricksEnabled = IsSupported(o);
		}

		static bool IsSupported (DeviceOrientation o)
		{
			// Portrait, face-up, face-down and unknown orientations all count as unsupported.
			return o == DeviceOrientation.LandscapeRight || o == DeviceOrientation.LandscapeLeft;
		}
	}
}
