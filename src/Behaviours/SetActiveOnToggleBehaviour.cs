/*
 * Shows or hides a target object according to a toggle's state, applying it once at Start and
 * again on every Toggled event; the serialized ActiveState decides whether the toggled state means
 * active or inactive.
 */
using UnityEngine;

namespace Behaviours
{
    public class SetActiveOnToggleBehaviour : MonoBehaviour 
    {
        [SerializeField]
        private ToggleClickBehaviour _triggerToggle;

        [SerializeField]
        private GameObject _objectToActivate;

        [SerializeField]
        private ActiveState _stateWhenToggled;

        [System.Serializable]
        private enum ActiveState
        {
            Active = 0,
            Inactive = 1
        }

        private void Awake()
        {
            _triggerToggle.Toggled += HandleToggled;
        }

        private void HandleToggled(object sender, ToggleClickBehaviour.ToggleEventArgs e)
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

        private void Start()
        {
            ApplyToggleState();
        }

        private void ApplyToggleState()
        {
            _objectToActivate.SetActive(ShouldBeActive());
        }

        /// <summary>
        /// True when toggled with Active, or untoggled with Inactive; for example Inactive with
        /// IsToggled false gives true, so the object is shown.
        /// </summary>
        private bool ShouldBeActive()
        {
            return (_triggerToggle.IsToggled == true && _stateWhenToggled == ActiveState.Active) ||
                (_triggerToggle.IsToggled == false && _stateWhenToggled == ActiveState.Inactive);
        }
    }
}
