/*
 * Drives one toggle from another. Whenever the trigger toggle changes, the target is set to the
 * result state if the trigger now matches the trigger state. Otherwise the target is set to the
 * opposite of the result state when _alsoDoOpposite is on, or left unchanged when it is off. The
 * subscription made in Awake is removed in OnDestroy.
 */
using UnityEngine;

namespace Behaviours {

  public class ToggleToggleWhenToggleIsToggledBehaviour : MonoBehaviour {

    [SerializeField]
    private ToggleClickBehaviour _triggerToggle;

    [SerializeField]
    private ToggleClickBehaviour _toggleToToggle;

    [SerializeField]
    private ToggleClickBehaviour.ToggleState _triggerState = ToggleClickBehaviour.ToggleState.Toggled;

    [SerializeField]
    private ToggleClickBehaviour.ToggleState _resultState = ToggleClickBehaviour.ToggleState.Toggled;

    [SerializeField]
    private bool _alsoDoOpposite = true;

    #region MonoBehaviour

    private void Awake() {
      _triggerToggle.Toggled += HandleToggled;
    }

    private void HandleToggled(object sender, ToggleClickBehaviour.ToggleEventArgs e) {
      ApplyToggleState();
    }

    private void OnDestroy() {
      if(_triggerToggle != null) {
        _triggerToggle.Toggled -= HandleToggled;
      }
    }
    #endregion

    #region Private methods

    private void ApplyToggleState() {
      _toggleToToggle.SetToggled(ShouldBeEnabled());
    }

    /// <summary>
    /// With the defaults (Toggled, Toggled, true): when the trigger becomes Toggled, the target
    /// becomes toggled, and when the trigger becomes NotToggled, the target becomes untoggled. With
    /// _alsoDoOpposite false, the second case keeps the current value, so SetToggled raises no
    /// event.
    /// </summary>
    private bool ShouldBeEnabled() {
      bool shouldBeEnabled = _toggleToToggle.IsToggled;

      if(IsTriggerState()) {
        shouldBeEnabled = IsResultState();
      } else if(_alsoDoOpposite) {
        shouldBeEnabled = !IsResultState();
      }

      return shouldBeEnabled;
    }

    private bool IsTriggerState() {
      return _triggerToggle.State == _triggerState;
    }

    private bool IsResultState() {
      return _resultState == ToggleClickBehaviour.ToggleState.Toggled;
    }
    #endregion
  }
}
