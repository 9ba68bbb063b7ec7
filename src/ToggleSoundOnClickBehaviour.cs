/*
 * Flips the settings' sound flag on each press-down. Start captures the starting value.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ToggleSoundOnClickBehaviour : MonoBehaviour {

  private SettingsController _controller;

  private bool _enableSound;

  #region MonoBehaviour

  private void Awake() {
    _controller = LazySingletonBehaviour<SettingsController>.Instance;
  }

  private void Start() {
    _enableSound = _controller.HasSound;
  }

  private void OnPress(bool pressed) {
    if (pressed) {
      _controller.HasSound = !_enableSound;
      // Reading the stored value back means the next press inverts what the settings actually
      // hold.
      _enableSound = _controller.HasSound;
    }
  }
  #endregion
}
