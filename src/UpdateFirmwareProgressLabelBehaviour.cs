using UnityEngine;

/// <summary>
/// Drives a label from a firmware update monitor. A start event resets the displayed percentage to
/// zero, progress events write the current percentage, and the firmware-good event switches the
/// localization key to the initializing text. Awake looks up the optional StringReplaceLabel and
/// LabelLocalizerBehavior on the same object and sets the progress key. The monitor arrives through
/// FirmwareUpdater. Each handler checks its flag and the components it needs, so a missing
/// component makes that update do nothing.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class UpdateFirmwareProgressLabelBehaviour : MonoBehaviour 
{
	private FirmwareUpdating.IFirmwareUpdateMonitor _updateFirmware;

	private UILabel _label;

	private StringReplaceLabel _stringReplace;

	private LabelLocalizerBehavior _labelLocalizer;

	[SerializeField]
	private string _progressKey = "LIFECYCLE_FIRMWARE_PROGRESS";

	[SerializeField]
	private string _initializingKey = "LIFECYCLE_INITIALIZING";

	[SerializeField]
	private bool _shouldDisplayInitializingText;

    [SerializeField]
	private bool _shouldDisplayProgressPercentage;

	public FirmwareUpdating.IFirmwareUpdateMonitor FirmwareUpdater
	{
		get
		{
			return _updateFirmware;
		}
		set
		{
			// The previous monitor's handlers are removed first, so replacing the monitor never
			// leaves two sources driving the label. A null value throws at the first new
			// subscription.
			if(_updateFirmware != null)
			{
				_updateFirmware.FirmwareUpdateStarted -= HandleRobotFirmwareStartedUpdate;
				_updateFirmware.FirmwareUpdateProgressChanged -= HandleFirmwareUpdateInProgress;
				_updateFirmware.FirmwareIsGood -= HandleFirmwareIsGood;
			}

			_updateFirmware = value;
			_updateFirmware.FirmwareUpdateStarted += HandleRobotFirmwareStartedUpdate;;
			_updateFirmware.FirmwareUpdateProgressChanged += HandleFirmwareUpdateInProgress; 
			_updateFirmware.FirmwareIsGood += HandleFirmwareIsGood;
		}
	}

	void Awake()
	{
		_label = GetComponent<UILabel>();
		_stringReplace = GetComponent<StringReplaceLabel>();
		_labelLocalizer = GetComponent<LabelLocalizerBehavior>();

		// The localizer is optional, so the progress key is applied only when one is present.
		if(_labelLocalizer != null)
		{
			_labelLocalizer.Key = _progressKey;
		}
	}

	void Start ()
	{
		if(_label != null && _stringReplace != null)
		{
			// This zero is written regardless of _shouldDisplayProgressPercentage, so the label
			// starts at 0 even when progress is never shown.
			_stringReplace.SetValue(0);
		}
	}

	void OnDestroy()
	{
		if(_updateFirmware != null)
		{
			_updateFirmware.FirmwareUpdateStarted -= HandleRobotFirmwareStartedUpdate;
			_updateFirmware.FirmwareUpdateProgressChanged -= HandleFirmwareUpdateInProgress;
			_updateFirmware.FirmwareIsGood -= HandleFirmwareIsGood;
		}
	}

	void HandleFirmwareIsGood (object sender, System.EventArgs e)
	{
		// Changing the key alone switches the text, so this step needs the localizer component.
		if(_shouldDisplayInitializingText && _label != null && _labelLocalizer != null)
		{
			_labelLocalizer.Key = _initializingKey;
		}
	}

	void HandleFirmwareUpdateInProgress (object sender, FirmwareUpdateProgressEventArgs e)
	{
		if(_shouldDisplayProgressPercentage && _label != null && _stringReplace != null)
		{
            // Progress is scaled to a whole percentage, and the int cast truncates; for example,
            // 0.456 becomes 45.6 and is shown as 45.
            _stringReplace.SetValue((int)(e.Progress * 100));
		}
	}

    void HandleRobotFirmwareStartedUpdate (object sender, System.EventArgs e)
    {
        if(_shouldDisplayProgressPercentage && _label != null && _stringReplace != null)
		{
			_stringReplace.SetValue(0);
		}
    }
}
