/*
 * Each frame, gives the widget the enabled color when the settings' locked orientation equals this
 * component's target, and the disabled color otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ToggleColorOnOrientationLockBehaviour : MonoBehaviour {

  [SerializeField]
  private UIWidget _widget;

  [SerializeField]
  private Color _enabledColor = new Color(0, 255, 0, 255);

  [SerializeField]
  private Color _disabledColor = new Color(255, 255, 255, 255);

  [SerializeField]
  private LockOrientation _targetLockOrientation;

  private SettingsController _controller;

  #region MonoBehaviour

  private void Awake() {
    _controller = LazySingletonBehaviour<SettingsController>.Instance;
  }

  private void Update() {
    if (_controller.LockedOrientation != _targetLockOrientation) {
      _widget.color = _disabledColor;
    } else {
      _widget.color = _enabledColor;
    }
  }
  #endregion
}
