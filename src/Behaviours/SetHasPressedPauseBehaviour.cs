/*
 * Marks the shared settings as having seen the settings once this component starts.
 */
using UnityEngine;

namespace Behaviours
{
	/// <summary>
	/// Sets _settingsControl.HasSeenSettings = true 
	/// </summary>
	public class SetHasPressedPauseBehaviour : MonoBehaviour 
	{
		
		private void Start()
		{
			var settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
			settingsControl.HasSeenSettings = true;
		}
	}
}
