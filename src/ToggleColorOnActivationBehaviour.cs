/*
 * Switches the required ColorizableWidget between an activated and a deactivated color. Setting
 * IsActivated recolors at once, and Start applies the current value, so the widget shows a color
 * even if nothing ever sets the property.
 */
using UnityEngine;

[RequireComponent(typeof(ColorizableWidget))]
public class ToggleColorOnActivationBehaviour : MonoBehaviour {

  [SerializeField]
  private Color _deactivatedColor;

  [SerializeField]
  private Color _activatedColor;

  private ColorizableWidget _colorizable;

  private bool _isActivated;

  #region Public properties

  /// <summary>
  /// The setter uses the widget cached in Awake, so it must not be called before this component's
  /// Awake has run.
  /// </summary>
  public bool IsActivated { get { return _isActivated; } set { _isActivated = value; InitializeColor(); } }

  #endregion

  #region Private methods

  private void InitializeColor() {
    if (_isActivated) {
      Activate();
    } else {
      Deactivate();
    }
  }

  #endregion

  #region MonoBehaviour

  private void Awake() {
    _colorizable = GetComponent<ColorizableWidget>();
  }

  private void Start() {
    InitializeColor();
  }

  private void Activate() {
    _colorizable.SetColor(_activatedColor, false);
  }

  private void Deactivate() {
    _colorizable.SetColor(_deactivatedColor, false);
  }
  #endregion
}
