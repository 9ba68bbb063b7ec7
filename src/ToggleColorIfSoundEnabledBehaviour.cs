/*
 * Colors a widget from the settings' sound flag. Start applies the color once, and Update polls
 * the flag every frame, so a change made anywhere shows up by the next frame.
 */
using UnityEngine;

public class ToggleColorIfSoundEnabledBehaviour : MonoBehaviour {

  [SerializeField]
  private UIWidget _widget;

  [SerializeField]
  private Color _enabledColor;

  [SerializeField]
  private Color _disabledColor;

  private SettingsController _controller;

  private bool _soundEnabled;

  #region MonoBehaviour

  private void Awake() {
    _controller = LazySingletonBehaviour<SettingsController>.Instance;
  }

  private void Start() {
    _widget.color = _controller.HasSound ? _enabledColor : _disabledColor;
    _soundEnabled = _controller.HasSound;
  }

  private void Update() {
    _soundEnabled = _controller.HasSound;
    _widget.color = _soundEnabled ? _enabledColor : _disabledColor;
  }
  #endregion
}
