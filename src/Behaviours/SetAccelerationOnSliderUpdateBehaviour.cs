/*
 * Keeps the settings singleton's acceleration scale in step with a UI slider, and lets a driving
 * preset push its acceleration onto both the slider and that setting.
 */
using UnityEngine;

namespace Behaviours
{
    public class SetAccelerationOnSliderUpdateBehaviour : MonoBehaviour 
    {
        [SerializeField]
        private UISlider _slider;

        [SerializeField]
        private SetSlidersOnPresetSelectedBehaviour _preset;

        private SettingsController _settingsControl;

        private void Awake()
        {
            _settingsControl = LazySingletonBehaviour<SettingsController>.Instance;

            _slider.ValueChanged += HandleValueChanged;
            _preset.PresetChanged += HandlePresetChanged;
        }

        private void OnDestroy()
        {
            // Unsubscribes from both sources so they keep no handler for a destroyed component.
            _slider.ValueChanged -= HandleValueChanged;
            _preset.PresetChanged -= HandlePresetChanged;
        }

        private void HandlePresetChanged(object sender, DrivingPresetSelectedEventArgs e)
        {
            // Sets the slider, then calls the value handler directly with the same number, so the
            // setting receives the preset's acceleration.
            _slider.value = e.Acceleration;
            HandleValueChanged(this, new SliderValueChangedEventArgs { Value = e.Acceleration });
        }

        private void HandleValueChanged(object sender, SliderValueChangedEventArgs e)
        {
            _settingsControl.AccelerationScale = e.Value;
        }
    }
}
