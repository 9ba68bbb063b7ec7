/*
 * When any assigned slider changes, untoggles every assigned toggle and sets the driving settings
 * preset to Custom. It also remembers that a customization happened, and on destroy that flag
 * leads to a single analytics log. Null entries in either array are skipped.
 */
using UnityEngine;

public class ToggleOnSliderValueChangedBehaviour : MonoBehaviour {

  [SerializeField]
  private UISlider[] _sliders;

  [SerializeField]
  private Behaviours.ToggleClickBehaviour[] _toggles;

  private bool m_settingsCustomized = false;

  #region MonoBehaviour

  private void Awake() {
    foreach (UISlider slider in _sliders) {
      if (slider != null) {
        slider.ValueChanged += HandleValueChanged;
      }
    }
  }
  #endregion

  #region Private methods

  private void HandleValueChanged(object sender, SliderValueChangedEventArgs e) {
    foreach (Behaviours.ToggleClickBehaviour toggle in _toggles) {
      if (toggle != null) {
        toggle.SetToggled(false);
      }
    }

    UpdateSettings();
    // The flag is only read on destroy, so any number of slider changes produce one log entry.
    m_settingsCustomized = true;
  }

  private void UpdateSettings() {
    LazySingletonBehaviour<SettingsController>.Instance.DrivingSettingsDefault = DrivingSettingsPreset.Custom;
  }

  private void OnDestroy() {
    if(m_settingsCustomized) {
      LazySingletonBehaviour<AnalyticsControl>.Instance.Log("Menu-SettingsCustomized", false);
    }
  }

  #endregion
}
