using UnityEngine;

namespace Behaviours
{
	/// <summary>
	/// Set locked orientation on toggle behaviour.
	/// </summary>
	public class SetLockedOrientationOnToggleBehaviour : MonoBehaviour 
	{
		[SerializeField]
		private ToggleClickBehaviour _toggle;

		[SerializeField]
		private LockOrientation _orientation;

		[SerializeField]
		private ToggleClickBehaviour.ToggleState _toggleState = ToggleClickBehaviour.ToggleState.Toggled;
		
		
		/// <summary>
		/// Handles the toggled.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void HandleToggled(object sender, ToggleClickBehaviour.ToggleEventArgs e)
		{
			// The handler fires on every toggle change, but only the configured state (Toggled by
			// default) applies the orientation.
			if(_toggle.State == _toggleState)
			{
				var settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
				settingsControl.LockedOrientation = _orientation;
			
				// Free is stored as the lock but forces nothing, so the current screen orientation
				// stays as it is.
				if(_orientation != LockOrientation.Free)
				{
					ForceOrientationToLockedOrientation();
				}
			}
		}

		/// <summary>
		/// Forces the orientation to locked orientation.
		/// </summary>
		private void ForceOrientationToLockedOrientation()
		{
			// Maps the lock value onto the device orientation; any other value, including Free,
			// does nothing.
			switch(_orientation)
			{
			case LockOrientation.Portrait:
				LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance.ForceOrientation(DeviceOrientation.Portrait);
				break;
			case LockOrientation.LandscapeLeft:
				LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance.ForceOrientation(DeviceOrientation.LandscapeLeft);
				break;
			case LockOrientation.LandscapeRight:
				LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance.ForceOrientation(DeviceOrientation.LandscapeRight);
				break;
			default:
				break;
			}
		}

		private void Awake()
		{
			// This subscription is never removed, unlike the other toggle behaviours.
			_toggle.Toggled += HandleToggled;
		}
	}
}
