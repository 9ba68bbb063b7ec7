/*
 * Turns two pairs of toggles, hard or soft and room or open area, into one of four driving
 * presets. It stores the chosen preset in the shared settings and broadcasts the preset's speed,
 * handling and acceleration. Awake caches the settings and subscribes to the toggles. Start
 * restores the stored preset, and each toggle handler calls ResolvePreset. ResolvePreset copies
 * the matching values into the current fields and raises PresetChanged, which the speed and
 * handling slider behaviours listen to.
 */
using System;
using UnityEngine;

/// <summary>
/// Set sliders on preset selected behaviour.
/// </summary>
public class SetSlidersOnPresetSelectedBehaviour : MonoBehaviour
{
	[SerializeField]
	private UISlider _speedSlider;

	[SerializeField]
	private UISlider _handlingSlider;
	
	[SerializeField]
	private UISlider _accelerationSlider;

	[SerializeField]
	private Behaviours.ToggleClickBehaviour _hardToggle;

	[SerializeField]
	private Behaviours.ToggleClickBehaviour _softToggle;

	[SerializeField]
	private Behaviours.ToggleClickBehaviour _roomToggle;

	[SerializeField]
	private Behaviours.ToggleClickBehaviour _openAreaToggle;

	/// <summary>
	/// Preset values are set in the inspector and kept within 0 to 1 there, with one speed,
	/// handling and acceleration value for each of the four presets.
	/// </summary>
	[Range(0f, 1f)]
	[SerializeField]
	private float _hardRoomSpeed;

	[Range(0f, 1f)]
	[SerializeField]
	private float _hardRoomHandling;

	[Range(0f, 1f)]
	[SerializeField]
	private float _hardRoomAcceleration;

	[Range(0f, 1f)]
	[SerializeField]
	private float _hardOpenSpeed;

	[Range(0f, 1f)]
	[SerializeField]
	private float _hardOpenHandling;

	[Range(0f, 1f)]
	[SerializeField]
	private float _hardOpenAcceleration;

	[Range(0f, 1f)]
	[SerializeField]
	private float _softRoomSpeed;

	[Range(0f, 1f)]
	[SerializeField]
	private float _softRoomHandling;

	[Range(0f, 1f)]
	[SerializeField]
	private float _softRoomAcceleration;

	[Range(0f, 1f)]
	[SerializeField]
	private float _softOpenSpeed;

	[Range(0f, 1f)]
	[SerializeField]
	private float _softOpenHandling;

	[Range(0f, 1f)]
	[SerializeField]
	private float _softOpenAcceleration;

	/// <summary>
	/// Values of the last applied preset or custom settings; only SendPresetChangedEvent reads
	/// them, so they are set before it is called.
	/// </summary>
	private float _currentSpeed;

	private float _currentHandling;

	private float _currentAcceleration;

	private SettingsController _settings;

	public event EventHandler<DrivingPresetSelectedEventArgs> PresetChanged;

	private void Awake()
	{
	    _settings = LazySingletonBehaviour<SettingsController>.Instance;
		_hardToggle.Toggled += HandleHardToggled;
		_softToggle.Toggled += HandleSoftToggled;
		_roomToggle.Toggled += HandleRoomToggled;
		_openAreaToggle.Toggled += HandleOpenAreaToggled;
	}

	/// <summary>
	/// Runs after Awake, so _settings is already cached; a stored value with no case here changes
	/// nothing.
	/// </summary>
	private void Start()
	{
	    switch(_settings.DrivingSettingsDefault)
	    {
            case DrivingSettingsPreset.HardOpen:
                _hardToggle.SetToggled(true);
                _openAreaToggle.SetToggled(true);
                break;
            case DrivingSettingsPreset.HardRoom:
                _hardToggle.SetToggled(true);
                _roomToggle.SetToggled(true);
                break;
            case DrivingSettingsPreset.SoftOpen:
                _softToggle.SetToggled(true);
                _openAreaToggle.SetToggled(true);
                break;
            case DrivingSettingsPreset.SoftRoom:
                _softToggle.SetToggled(true);
                _roomToggle.SetToggled(true);
                break;
            // Custom leaves the toggles alone and only rebroadcasts the scales already saved in
            // the settings.
            case DrivingSettingsPreset.Custom:
                SetToCustomDrivingSettings();
                break;
	    }
	}

	private void OnDestroy()
	{
		_hardToggle.Toggled -= HandleHardToggled;
		_softToggle.Toggled -= HandleSoftToggled;
		_roomToggle.Toggled -= HandleRoomToggled;
		_openAreaToggle.Toggled -= HandleOpenAreaToggled;
	}
	
	/// <summary>
	/// Pairs are checked in a fixed order, so with hard, soft, room and open area all on, HardOpen
	/// wins. If neither hard nor soft is on together with room or open area, nothing is stored and
	/// no event is sent.
	/// </summary>
	private void ResolvePreset()
	{
		if(_hardToggle.State == Behaviours.ToggleClickBehaviour.ToggleState.Toggled
		   && _openAreaToggle.State == Behaviours.ToggleClickBehaviour.ToggleState.Toggled)
		{
			// The preset is stored before the event is raised, so listeners already see the new
			// DrivingSettingsDefault.
			_settings.DrivingSettingsDefault = DrivingSettingsPreset.HardOpen;
			SetHardOpen();
			SendPresetChangedEvent();
		}
		
		else if(_hardToggle.State == Behaviours.ToggleClickBehaviour.ToggleState.Toggled
		   && _roomToggle.State == Behaviours.ToggleClickBehaviour.ToggleState.Toggled)
		{
			_settings.DrivingSettingsDefault = DrivingSettingsPreset.HardRoom;
			SetHardRoom();
			SendPresetChangedEvent();
		}
		
		else if(_softToggle.State == Behaviours.ToggleClickBehaviour.ToggleState.Toggled
		   && _openAreaToggle.State == Behaviours.ToggleClickBehaviour.ToggleState.Toggled)
		{
			_settings.DrivingSettingsDefault = DrivingSettingsPreset.SoftOpen;
			SetSoftOpen();
			SendPresetChangedEvent();
		}
		
		else if(_softToggle.State == Behaviours.ToggleClickBehaviour.ToggleState.Toggled
		   && _roomToggle.State == Behaviours.ToggleClickBehaviour.ToggleState.Toggled)
		{
			_settings.DrivingSettingsDefault = DrivingSettingsPreset.SoftRoom;
			SetSoftRoom();
			SendPresetChangedEvent();
		}
	}

	private void SetHardOpen()
	{
		_currentSpeed = _hardOpenSpeed;
		_currentHandling = _hardOpenHandling;
		_currentAcceleration = _hardOpenAcceleration;
	}

	private void SetHardRoom()
	{
		_currentSpeed = _hardRoomSpeed;
		_currentHandling = _hardRoomHandling;
		_currentAcceleration = _hardRoomAcceleration;
	}

	private void SetSoftOpen()
	{
		_currentSpeed = _softOpenSpeed;
		_currentHandling = _softOpenHandling;
		_currentAcceleration = _softOpenAcceleration;
	}
	
	private void SetSoftRoom()
	{
		_currentSpeed = _softRoomSpeed;
		_currentHandling = _softRoomHandling;
		_currentAcceleration = _softRoomAcceleration;
	}
	
	/// <summary>
	/// While the stored preset is Custom, a single toggle cannot form a pair yet, so the other axis
	/// is switched on too: open area with hard, room with soft, soft with room and hard with open
	/// area.
	/// </summary>
	private void HandleOpenAreaToggled(object sender, Behaviours.ToggleClickBehaviour.ToggleEventArgs e)
	{
		if(HasCustomSettings())
		{
			_hardToggle.SetToggled(true);
		}
		
		ResolvePreset();
	}

	private void HandleRoomToggled(object sender, Behaviours.ToggleClickBehaviour.ToggleEventArgs e)
	{
		if(HasCustomSettings())
		{
			_softToggle.SetToggled(true);
		}
		
		ResolvePreset();
	}

	private void HandleSoftToggled(object sender, Behaviours.ToggleClickBehaviour.ToggleEventArgs e)
	{
		if(HasCustomSettings())
		{
			_roomToggle.SetToggled(true);
		}
		
		ResolvePreset();
	}

	private void HandleHardToggled(object sender, Behaviours.ToggleClickBehaviour.ToggleEventArgs e)
	{
		if(HasCustomSettings())
		{
			_openAreaToggle.SetToggled(true);
		}
		
		ResolvePreset();
	}

	/// <summary>
	/// True while the stored default is Custom; once ResolvePreset finds a pair, one of the four
	/// presets is stored and this turns false.
	/// </summary>
	private bool HasCustomSettings()
	{
		return _settings.DrivingSettingsDefault == DrivingSettingsPreset.Custom;
	}

	private void SendPresetChangedEvent()
	{
		// With no subscribers, the values stay only in the current fields.
		if(PresetChanged != null)
		{
			PresetChanged(this, new DrivingPresetSelectedEventArgs
                            {
                                Speed = _currentSpeed,
                                Handling = _currentHandling,
                                Acceleration = _currentAcceleration
                            });
		}
	}

	/// <summary>
	/// Reloads the saved scales so that listeners reapply them; for example, a saved speed of 0.4
	/// comes back as Speed 0.4 in the event.
	/// </summary>
	private void SetToCustomDrivingSettings()
	{
		_currentAcceleration = _settings.AccelerationScale;
		_currentHandling     = _settings.HandlingScale;
		_currentSpeed        = _settings.SpeedScale;
		SendPresetChangedEvent();
	}
}

/// <summary>
/// Driving preset selected event arguments.
/// </summary>
[Serializable]
public sealed class DrivingPresetSelectedEventArgs : EventArgs
{
	/// <summary>
	/// Preset values lie in 0 to 1, while custom values are whatever the settings hold.
	/// </summary>
	public float Speed { get; set; }
	public float Handling { get; set; }
	public float Acceleration { get; set; }
}
