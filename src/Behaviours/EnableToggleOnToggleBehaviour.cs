/*
 * Keeps one toggle's enabled flag in step with another toggle's on/off state. Awake subscribes to
 * the trigger's Toggled event. Start applies the state once so the target is correct before any
 * click, and each later toggle applies it again. OnDestroy removes the subscription.
 */
using UnityEngine;

namespace Behaviours
{
    public class EnableToggleOnToggleBehaviour : MonoBehaviour
    {
        [SerializeField]
        private ToggleClickBehaviour _triggerToggle;
        [SerializeField]
        private ToggleClickBehaviour _toggleToEnable;
        [SerializeField]
        private EnableState _stateWhenToggled;

        [System.Serializable]
        private enum EnableState
        {
            Enabled = 0,
            Disabled = 1
        }

        void Awake()
        {
            _triggerToggle.Toggled += HandleToggled;
        }

        private void HandleToggled (object sender, ToggleClickBehaviour.ToggleEventArgs e)
        {
            ApplyToggleState();
        }

        private void OnDestroy()
        {
            if (_triggerToggle != null)
            {
                _triggerToggle.Toggled -= HandleToggled;
            }
        }

        void Start ()
        {
            ApplyToggleState();
        }

        private void ApplyToggleState()
        {
            _toggleToEnable.IsToggleEnabled = ShouldBeEnabled();
        }

        /// <summary>
        /// With Enabled the target follows the trigger: on gives enabled and off gives disabled.
        /// With Disabled it is inverted: trigger off gives enabled and trigger on gives disabled.
        /// </summary>
        private bool ShouldBeEnabled()
        {
            return (_triggerToggle.IsToggled && _stateWhenToggled == EnableState.Enabled)
                || (!_triggerToggle.IsToggled && _stateWhenToggled == EnableState.Disabled);
        }
    }
}
