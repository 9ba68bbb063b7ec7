/*
 * On press-down, sets the settings' locked orientation to this component's target. Release is
 * ignored, and a second press reapplies the same value rather than undoing it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ToggleOrientationLockBehaviour : MonoBehaviour {

  [SerializeField]
  private LockOrientation _targetOrientationLock;

  private SettingsController _controller;

  #region MonoBehaviour

  private void Awake() {
    _controller = LazySingletonBehaviour<SettingsController>.Instance;
  }

  private void OnPress(bool pressed) {
    if (pressed) {
      _controller.LockedOrientation = _targetOrientationLock;
    }
  }
  #endregion
}
