using UnityEngine;

namespace Behaviours
{
	/// <summary>
	/// Set speed scale on slider update behaviour.
	/// </summary>
	public class SetSpeedScaleOnSliderUpdateBehaviour : MonoBehaviour 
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
		/// Sets the slider and also writes SpeedScale directly, so the stored value changes whether
		/// or not setting the slider raises ValueChanged.
		/// </summary>
		private void HandlePresetChanged(object sender, DrivingPresetSelectedEventArgs e)
		{
			_slider.value = e.Speed;
			HandleValueChanged(this, new SliderValueChangedEventArgs { Value = e.Speed } );
		}
		
		/// <summary>
		/// Handles the slider value changed.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Slider value changed event arguments.</param>
		private void HandleValueChanged(object sender, SliderValueChangedEventArgs e)
		{
			// Whatever arrives here, slider drag or preset, becomes the stored speed scale.
			_settingsControl.SpeedScale = e.Value;
		}
		
	}
}
