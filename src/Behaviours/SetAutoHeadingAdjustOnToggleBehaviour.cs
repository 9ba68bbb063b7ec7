/*
 * Copies each Toggled event's state into the settings singleton's DoesAutoHeadingAdjust flag; the
 * setting is written only when the toggle fires, not at startup.
 */
using UnityEngine;

namespace Behaviours
{
    public class SetAutoHeadingAdjustOnToggleBehaviour : MonoBehaviour 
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
            _toggle.Toggled -= HandleToggled;
        }

        private void HandleToggled(object sender, ToggleClickBehaviour.ToggleEventArgs e)
        {
            _settings.DoesAutoHeadingAdjust = e.IsToggled;
        }
    }
}
