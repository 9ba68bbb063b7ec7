/*
 * Mirrors a toggle's state onto a color behaviour, where toggled means activated. The color is
 * applied once in Start and again on every Toggled event. The subscription made in Awake is
 * removed in OnDestroy.
 */
using UnityEngine;

namespace Behaviours {

  public class ToggleColorOnClickBehaviour : MonoBehaviour {

    [SerializeField]
    private ToggleClickBehaviour _clickBehaviour;

    [SerializeField]
    private ToggleColorOnActivationBehaviour _colorBehaviour;

    #region MonoBehaviour

    private void Awake() {
      _clickBehaviour.Toggled += HandleToggled;
    }

    private void HandleToggled(object sender, ToggleClickBehaviour.ToggleEventArgs e) {
      SetColor();
    }

    /// <summary>
    /// An initial pass is needed because Toggled fires only when SetToggled changes the value. The
    /// state set in the toggle's OnEnable raises no event.
    /// </summary>
    private void Start() {
      SetColor();
    }

    private void OnDestroy() {
      _clickBehaviour.Toggled -= HandleToggled;
    }
    #endregion

    #region Private methods

    private void SetColor() {
      _colorBehaviour.IsActivated = _clickBehaviour.IsToggled;
    }

    #endregion
  }
}
