/*
 * Adds a configured amount to a ShowByShowCountBehaviour each time the device enters one of the
 * listed orientations. The last seen orientation is remembered, so repeated events for the same
 * orientation are ignored. Because it is updated on every change, supported or not, leaving and
 * re-entering a supported orientation adds again.
 */
using UnityEngine;

namespace Behaviours
{
	public class SetShowCountOnOrientationBehavior : MonoBehaviour
	{
		#region Fields

		//Editor exposed
		[SerializeField]
		ShowByShowCountBehaviour _showCountBehaviour;
		[SerializeField] 
		DeviceOrientation[] _supportedOrientations;

		[SerializeField]
		int _showCount = 1;

		//Private variables
		DeviceOrientation _lastOrientation;
		DeviceOrientationBehaviour _orientation;
		#endregion
		
		#region First call
		void Awake()
		{
			_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
			_orientation.OrientationChanged += HandleOrientationChanged;
		}

		void OnDestroy()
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
			if(IsDifferentOrientation(e))
			{
				// This is stored before the support check, so unsupported orientations also reset
				// the comparison.
				_lastOrientation = e.CurrentOrientation;

				if(IsSupportedOrientation(e.CurrentOrientation))
				{
					// Example: with _showCount 1 and an initial count of 0, entering a supported
					// orientation makes the count 1 and shows the object. Nothing here ever
					// subtracts.
					_showCountBehaviour.IncrementShowCount(_showCount);
				}
			}
		}

		/// <summary>
		/// _lastOrientation starts at the enum default, Unknown, so the first known orientation
		/// reported always counts as different.
		/// </summary>
		bool IsDifferentOrientation (OrientationChangedEventArgs e)
		{
			return (e.CurrentOrientation != _lastOrientation);
		}

		bool IsSupportedOrientation(DeviceOrientation orientation)
		{
			foreach(DeviceOrientation supported in _supportedOrientations)
			{
				if(supported == orientation)
				{
					return true;
				}
			}
			
			return false;
		}
		#endregion
	}
}
