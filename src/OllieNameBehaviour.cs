/*
 * Lets the user edit the robot name in an input field. Start chooses what the label shows,
 * Validator caps the typed text by UTF-8 byte length, and OnSubmit stores a non-empty value in the
 * shared settings and logs an analytics event. The settings instance is fetched in Awake so that
 * Start can read it.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIInput))]
public class OllieNameBehaviour : MonoBehaviour
{
    private delegate int ByteLengthCheckDelegate( string s );

	#region Data

    [SerializeField, Tooltip("The label used to display the Ollie's set name")]
    private UILabel                     _label              = null;

    [SerializeField, Tooltip("Label localizer used during this screen.  It's on a parent, so we have to cache.")]
    private LabelLocalizerBehavior      _labelLocalizer     = null;

    [SerializeField, Tooltip("This string is displayed as the current Ollie name if the user has not yet set an Ollie name, but they are viewing settings")]
    private string _nameRobotKey    = "name_robot_lowercase";
    [SerializeField, Tooltip("This string is displayed as the current Ollie name if the user has not yet set an Ollie name, but they are viewing settings")]
    private string              _notConnectedKey    = "default_offline";

    private UIInput             _inputField         = null;
    private SettingsController  _settingsControl    = null;
    /// <summary>
    /// Counts UTF-8 bytes rather than characters, so 'a' costs one byte and 'é' costs two.
    /// </summary>
    private ByteLengthCheckDelegate m_byteLengthCheck = ( s ) => { return (new System.Text.UTF8Encoding()).GetByteCount( s ); };
    [SerializeField] int m_nameMaxByteLength = 32; // http://stackoverflow.com/questions/4366600/is-the-bluetooth-device-name-maximum-length-defined

	#endregion // Data

	#region Lifecycle

    private void Awake()
    {
        _settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
    }

    private void Start()
    {
        _inputField = GetComponent<UIInput>();
        _inputField.onValidate = Validator;

        // The generic name key is used if no name is stored, on first run, or outside the settings
        // view; otherwise the literal "Not Connected" maps to the offline key, and any other name
        // is shown as it is.
        if( string.IsNullOrEmpty( _settingsControl.OllieName ) || _settingsControl.IsFirstRun || !_settingsControl.IsViewingSettings )
        {
            _labelLocalizer.Key = _nameRobotKey;
        }
        else if( _settingsControl.OllieName == "Not Connected" )
        {
            _labelLocalizer.Key = _notConnectedKey;
        }
        else
        {
            _label.text = _settingsControl.OllieName;
        }
    }

    private void OnClick()
    {
        iOSDeviceOrientationReporter.SetPortraitOrientation();
    }

    #endregion // Lifecycle

    #region UIInput Delegate

    public void OnSubmit()
    {
        // An empty submission leaves the stored name unchanged and logs nothing.
        if( !string.IsNullOrEmpty(_inputField.value) )
        {
            _settingsControl.OllieName = _inputField.value;
            LazySingletonBehaviour<AnalyticsControl>.Instance.Log( "Menu-NamedOllie", false );
        }
    }

    private char Validator(string currentText, int charIndex, char nextChar)
    {
        // UIInput appears to carriage return when we lose focus for some reason
        if( nextChar == '\n' )
            return '\0';

        var existingLength = m_byteLengthCheck( currentText );
        var nextCharLength = m_byteLengthCheck( Convert.ToString( nextChar ) );

		// With 31 bytes already typed, a two-byte character gives 33, which is more than 32, so
		// returning '\0' drops it; a one-byte character makes exactly 32 and is accepted.
		if( existingLength + nextCharLength > m_nameMaxByteLength )
			return '\0';

        return nextChar;
    }
    #endregion // UIInput Delegate
}
