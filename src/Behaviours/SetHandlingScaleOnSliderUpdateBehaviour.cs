using UnityEngine;

namespace Behaviours
{
	/// <summary>
	/// Set handling scale on slider update behaviour.
	/// </summary>
	public class SetHandlingScaleOnSliderUpdateBehaviour : MonoBehaviour 
	{
		/// <summary>
		/// UISlider.
		/// </summary>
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
			_slider.ValueChanged -= HandleValueChanged;
			_preset.PresetChanged -= HandlePresetChanged;
		}

		/// <summary>
		/// Copies the preset value onto the slider and also pushes it to the settings directly, so
		/// HandlingScale is updated whether or not setting the slider value raises ValueChanged.
		/// </summary>
		private void HandlePresetChanged(object sender, DrivingPresetSelectedEventArgs e)
		{
			_slider.value = e.Handling;
			HandleValueChanged(this, new SliderValueChangedEventArgs { Value = e.Handling });
		}

		/// <summary>
		/// Handles the slider value changed.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Slider value changed event arguments.</param>
		private void HandleValueChanged(object sender, SliderValueChangedEventArgs e)
		{
			// Whatever arrives here, slider drag or preset, becomes the stored handling scale.
			_settingsControl.HandlingScale = e.Value;
		}
		
	}
}
