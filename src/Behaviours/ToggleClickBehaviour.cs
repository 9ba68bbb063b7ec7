using UnityEngine;
using System;

namespace Behaviours {
  /// <summary>
  /// Click-driven on/off toggle. Toggled is raised only when the state actually changes.
  /// </summary>
  [RequireComponent(typeof(BoxCollider))]
  public class ToggleClickBehaviour : MonoBehaviour {

    [Serializable]
    public sealed class ToggleEventArgs : EventArgs {
      public bool IsToggled { get; set; }
    }

    [Serializable]
    public enum ToggleState {
      NotToggled,
      Toggled
    }

    public event EventHandler<ToggleEventArgs> Toggled;

    /// <summary>
    /// If this is set, this determines the default state of the toggle.
    /// </summary>
    [Tooltip("If this is set, this determines the default state of the toggle.")]
    [SerializeField]
    private AbstractToggleDefaultRunnable _defaultStateRunnable;

    /// <summary>
    /// If no default state runnable is set, this will be the default.
    /// </summary>
    [Tooltip("If no default state runnable is set, this will be the default.")]
    [SerializeField]
    private bool _toggledByDefault;

    /// <summary>
    /// If set, this object will allow itself to be untoggled once set.
    /// </summary>
    [SerializeField]
    private bool _untoggleOnClick = true;

    private bool _isToggleEnabled = true;

    public bool IsToggled { get; private set; }

    public ToggleState State { get { return IsToggled ? ToggleState.Toggled : ToggleState.NotToggled; } }

    public bool IsToggleEnabled { get { return _isToggleEnabled; } set { _isToggleEnabled = value; } }

    #region MonoBehaviour

    /// <summary>
    /// The default is re-read on every enable, so a re-enabled toggle reflects current settings,
    /// not its last clicked state. No Toggled event is raised here.
    /// </summary>
    private void OnEnable() {
      if (_defaultStateRunnable == null) {
        IsToggled = _toggledByDefault;
      } else {
        IsToggled = _defaultStateRunnable.GetDefaultState(this);
      }
    }

    private void OnClick() {
      if (ShouldToggle()) {
        SetToggled(!IsToggled);
      }
    }
    #endregion

    #region Private methods

    /// <summary>
    /// A click toggles only when enabled. When _untoggleOnClick is false, a toggled item ignores
    /// clicks and behaves like a radio button.
    /// </summary>
    private bool ShouldToggle() {
      return IsToggleEnabled && ShouldUntoggle();
    }

    private bool ShouldUntoggle() {
      return !(IsToggled && !_untoggleOnClick);
    }
    /// <summary>
    /// Setting the same value is a no-op and raises no event, which prevents feedback loops between
    /// linked toggles.
    /// </summary>
    public void SetToggled(bool toggled) {
      if(toggled != IsToggled) {
        IsToggled = toggled;
        if(Toggled != null) {
          Toggled(this, new ToggleEventArgs { IsToggled = IsToggled });
        }
      }
    }
    #endregion
  }
}
