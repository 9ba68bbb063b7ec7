/*
 * Mirrors a toggle's new state into the shared settings' HasSound flag each time the toggle raises
 * Toggled.
 */
using UnityEngine;

namespace Behaviours
{
	public class SetSoundOnToggleBehaviour : MonoBehaviour 
	{
		[SerializeField]
		private ToggleClickBehaviour _toggle;

		private SettingsController _settings;

		private void Awake()
		{
			_toggle.Toggled += HandleToggled;
			_settings = LazySingletonBehaviour<SettingsController>.Instance;
		}

		private void OnDestroy()
		{
			// Unsubscribing stops the toggle from calling into a destroyed component.
			_toggle.Toggled -= HandleToggled;
		}

		private void HandleToggled(object sender, ToggleClickBehaviour.ToggleEventArgs e)
		{
			_settings.HasSound = e.IsToggled;
		}
	}
}
