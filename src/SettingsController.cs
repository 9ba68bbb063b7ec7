/*
 * Keeps the app's user settings in Unity PlayerPrefs, one key per value, and exposes them as
 * properties of a lazily created singleton that survives scene loads. Most getters write a default
 * into PlayerPrefs the first time their key is missing, so reading a setting can itself create
 * stored data. Booleans are stored as ints through GetBool and SetBool, where only 1 counts as
 * true. A few properties read live state from the first connected robot instead of storage.
 * Changes to handling, acceleration, robot name and settings visibility are announced through
 * events.
 */
using UnityEngine;
using System.Collections;
using System;
using Behaviours;
using System.Collections.Generic;
using System.Xml.Serialization;
using Settings;
using SpheroUnityPlugin;

/// <summary>
/// Settings Controller.
/// Records all settings, including tutorial viewed status.
/// Records if user has played before by analyzing stored data
/// </summary>
public class SettingsController : LazySingletonBehaviour<SettingsController>, ISettings
{
	/// <summary>
	/// These key strings are how stored values are found; changing one makes the old value
	/// unreachable, and the property falls back to its default.
	/// </summary>
	private const string ENABLE_SFX_KEY = "soundFxEnabled";
	private const string LOCK_ORIENTATION_KEY = "lockedToOrientation";
	private const string SHOULD_PLAY_TUTORIALS = "shouldPlayTutorials";
	private const string OLLIE_HAS_BEEN_NAMED = "shouldNameOllie";
	private const string FIRST_RUN_KEY = "firstRun";
	private const string FIRST_GYRO_MAXED_KEY = "firstGyroMaxed";
	private const string SHOULD_PLAY_SUMMARY_KEY = "shouldPlaySummary";
	private const string AUTO_HEADING_ADJUST_KEY = "autoHeadingAdjust";
	private const string DRIVING_SETTINGS_KEY = "defaultDrivingSettings";
	private const string SPEED_SCALE_KEY = "speedScale";
	private const string HANDLING_SCALE_KEY = "handlingScale";
	private const string ACCELERATION_SCALE_KEY = "accelerationScale";
	private const string NUMBER_OF_PLAYS_KEY = "numberOfPlays";
	private const string SETTINGS_SEEN_KEY = "settingsSeen";
	
	private const string CAMERAMAN_ALWAYS_ALLOW_DEVICES = "allowedDevicesCameraman";
	private const string CAMERAMAN_ALWAYS_SHARE_USER_INFO = "alwaysShareUserInfo";
	private const string LOCAL_PREVIOUS_OVAL_CODE_HASH = "localPreviousOvalHash";
	private const string OVAL_CODE_HASH_KEY = "ovalCodeHash";
	private const string CUSTOM_COLOR_POSITION_X = "customColorPositionX";
	private const string CUSTOM_COLOR_POSITION_Y = "customColorPositionY";
	private const string CUSTOM_COLOR_POSITION_Z = "customColorPositionZ";
	private const string CUSTOM_COLOR_BRIGHTNESS = "customColorBrightness";
	private const string OLLIE_THEME_KEY = "ollieThemeKey";
	private const string OLLIE_COLOR_KEY_R = "ollieColorKey_R";
	private const string OLLIE_COLOR_KEY_G = "ollieColorKey_G";
	private const string OLLIE_COLOR_KEY_B = "ollieColorKey_B";
	private const string OLLIE_CUSTOM_THEME_MODE_FLASHING = "ollieCustomThemeModeFlashing";
	private const string OLLIE_CUSTOM_THEME_MODE_SPEED = "ollieCustomThemeModeSpeed";
	/// <summary>
	/// Written to storage and returned by OvalHash the first time its key is missing.
	/// </summary>
	private const uint DEFAULT_OVAL_CODE_HASH = 0;

	//call to read/write whether or not we have connected to a Darkside Ollie
	private const string PREVIOUSLY_CONNECTED_DARKSIDE = "previouslyConnectedDarkside";
	
	/// <summary>
	/// Backing field for IsViewingSettings, held in memory only, so it starts false on every
	/// launch.
	/// </summary>
	private bool _isViewingSettings = false;
	public event EventHandler<System.EventArgs> UserExitedSettings;
	
	/// <summary>
	/// Each axis is stored under its own float key, and any missing axis is first saved as 0, so a
	/// fresh install reads (0, 0, 0).
	/// </summary>
	public Vector3 LastCustomColorPosition
	{
		get
		{
			if( !PlayerPrefs.HasKey( CUSTOM_COLOR_POSITION_X ) )
			{
				PlayerPrefs.SetFloat( CUSTOM_COLOR_POSITION_X, 0 );
			}
			
			if( !PlayerPrefs.HasKey( CUSTOM_COLOR_POSITION_Y ) )
			{
				PlayerPrefs.SetFloat( CUSTOM_COLOR_POSITION_Y, 0 );
			}
			if( !PlayerPrefs.HasKey( CUSTOM_COLOR_POSITION_Z ) )
			{
				PlayerPrefs.SetFloat( CUSTOM_COLOR_POSITION_Z, 0 );
			}
			
			Vector3 colorPos = new Vector3( PlayerPrefs.GetFloat( CUSTOM_COLOR_POSITION_X ), PlayerPrefs.GetFloat( CUSTOM_COLOR_POSITION_Y ), PlayerPrefs.GetFloat( CUSTOM_COLOR_POSITION_Z ) );
			
			return colorPos;
		}
		set
		{
			PlayerPrefs.SetFloat( CUSTOM_COLOR_POSITION_X, value.x );
			PlayerPrefs.SetFloat( CUSTOM_COLOR_POSITION_Y, value.y );
			PlayerPrefs.SetFloat( CUSTOM_COLOR_POSITION_Z, value.z );
		}
	}
	/// <summary>
	/// Defaults to full brightness, 1, and that default is stored on the first read.
	/// </summary>
	public float LastCustomColorBrightnessValue
	{
		get
		{
			if( !PlayerPrefs.HasKey( CUSTOM_COLOR_BRIGHTNESS ) )
			{
				PlayerPrefs.SetFloat( CUSTOM_COLOR_BRIGHTNESS, 1f );
			}
			return PlayerPrefs.GetFloat( CUSTOM_COLOR_BRIGHTNESS );
		}
		set { PlayerPrefs.SetFloat( CUSTOM_COLOR_BRIGHTNESS, value ); }
	}
    
    /// <summary>
    /// The first read with no stored theme picks "darkside" or "default" from
    /// PreviouslyConnectedRobotWasDarkside and stores it. After that, changing the darkside flag no
    /// longer affects the theme.
    /// </summary>
    public string ColorTheme
    {
        get
        {
			if( !PlayerPrefs.HasKey( OLLIE_THEME_KEY ) )
			{
				string defaultValue = string.Empty;
				if( PreviouslyConnectedRobotWasDarkside )
				{
					defaultValue = "darkside";
				}
				else
				{
					defaultValue = "default";
				}
				
				PlayerPrefs.SetString( OLLIE_THEME_KEY, defaultValue );
				return defaultValue;
			}

            return PlayerPrefs.GetString (OLLIE_THEME_KEY);
        }
        set
        {
            PlayerPrefs.SetString (OLLIE_THEME_KEY, value);
        }
    }

	/// <summary>
	/// Rebuilt from two stored booleans on every read, both false by default; SetBool takes the
	/// value before the key.
	/// </summary>
	public ColorThemeMode CustomThemeMode
	{
		get
		{
			bool flashing = GetBool( OLLIE_CUSTOM_THEME_MODE_FLASHING, false );
			bool speedBased = GetBool( OLLIE_CUSTOM_THEME_MODE_SPEED, false );
			
			ColorThemeMode mode = new ColorThemeMode { IsFlashing = flashing, IsSpeedBased = speedBased };
			
			return mode;
		}
		set
		{
			SetBool( value.IsFlashing, OLLIE_CUSTOM_THEME_MODE_FLASHING );
			SetBool( value.IsSpeedBased, OLLIE_CUSTOM_THEME_MODE_SPEED );
		}
	}
	/// <summary>
	/// Missing channels default to 1, so a fresh install reads white. Alpha is not stored, and the
	/// three-argument Color constructor sets it to 1.
	/// </summary>
	public Color CustomThemeColor
	{
		get
		{
			if( !PlayerPrefs.HasKey( OLLIE_COLOR_KEY_R ) )
			{
				PlayerPrefs.SetFloat( OLLIE_COLOR_KEY_R, 1 );
			}
			if( !PlayerPrefs.HasKey( OLLIE_COLOR_KEY_G ) )
			{
				PlayerPrefs.SetFloat( OLLIE_COLOR_KEY_G, 1f );
			}
			if( !PlayerPrefs.HasKey( OLLIE_COLOR_KEY_B ) )
			{
				PlayerPrefs.SetFloat( OLLIE_COLOR_KEY_B, 1f );
			}
			
			return new Color( PlayerPrefs.GetFloat( OLLIE_COLOR_KEY_R ), PlayerPrefs.GetFloat( OLLIE_COLOR_KEY_G ), PlayerPrefs.GetFloat( OLLIE_COLOR_KEY_B ) );
		}
		set
		{
			PlayerPrefs.SetFloat( OLLIE_COLOR_KEY_R, value.r );
			PlayerPrefs.SetFloat( OLLIE_COLOR_KEY_G, value.g );
			PlayerPrefs.SetFloat( OLLIE_COLOR_KEY_B, value.b );
		}
	}
	
	public int OvalStashId
	{
		get { return 0; }
	}
	
	/// <summary>
	/// On the first read an empty string is stored and returned, so this getter never returns null.
	/// </summary>
	public string PreviousLocalOvalHash
	{
		get 
		{ 
			if( !PlayerPrefs.HasKey( LOCAL_PREVIOUS_OVAL_CODE_HASH ) )
			{
				PlayerPrefs.SetString( LOCAL_PREVIOUS_OVAL_CODE_HASH, string.Empty );
				return string.Empty;
			}
			return PlayerPrefs.GetString( LOCAL_PREVIOUS_OVAL_CODE_HASH ); 
		}
		set { PlayerPrefs.SetString( LOCAL_PREVIOUS_OVAL_CODE_HASH, value );}
	}
	
	
	/// <summary>
	/// The uint is stored through an int cast and read back the same way, so the bit pattern
	/// survives. For example, 4294967295 is saved as -1 and reads back as 4294967295.
	/// </summary>
	public uint OvalHash
	{
		get 
		{
			if( !PlayerPrefs.HasKey( OVAL_CODE_HASH_KEY ) )
			{
				PlayerPrefs.SetInt( OVAL_CODE_HASH_KEY, (int)DEFAULT_OVAL_CODE_HASH );
				return DEFAULT_OVAL_CODE_HASH;
			}
			
			return (uint)PlayerPrefs.GetInt( OVAL_CODE_HASH_KEY ); 
		}
		set { PlayerPrefs.SetInt( OVAL_CODE_HASH_KEY, (int)value ); }
	}
	
	
    /// <summary>
    /// Not stored: the editor gets a fixed string and a device build asks AndroidVersioning each
    /// time.
    /// </summary>
    public string AppVersion
    {
        get 
        {
            if( Application.isEditor )
            {
                return "1.0 (E)";
            }
            return AndroidVersioning.GetVersionString();
        }
    }

    /// <summary>
    /// Held in memory only, not in PlayerPrefs, so it is false again after each launch.
    /// </summary>
    public bool IsUpdatingFirmware 
    {
        get; 
        set; 
    }

	public bool IsViewingSettings
	{
		get { return _isViewingSettings; }
		// Every assignment of false raises UserExitedSettings, even when the value was already
		// false; assigning true raises nothing.
		set 
		{
			_isViewingSettings = value;
			
			if( !_isViewingSettings && UserExitedSettings != null )
			{
				UserExitedSettings( this, EventArgs.Empty );
			}
		}
	}

	/// <summary>
	/// In memory only, like IsUpdatingFirmware, so it is null after each launch until something
	/// sets it.
	/// </summary>
	public string OllieId
	{
		get; set;
	}

	/// <summary>
	/// A missing key is stored as false before returning, so the key exists after any read.
	/// </summary>
	public bool PreviouslyConnectedRobotWasDarkside
	{
		get
		{
			if( !PlayerPrefs.HasKey( PREVIOUSLY_CONNECTED_DARKSIDE ) )
			{
				SetBool( false, PREVIOUSLY_CONNECTED_DARKSIDE );
				return false;
			}
			
			return GetBool( PREVIOUSLY_CONNECTED_DARKSIDE );
		}
		set { SetBool( value, PREVIOUSLY_CONNECTED_DARKSIDE ); }
	}

	private const string OLLIE_UUID = "OLLIE_UUID";

	/// <summary>
	/// Unlike most properties here, no default is written: this returns null until a value has been
	/// set.
	/// </summary>
	public string OllieUUID
	{
		get
		{
			if( PlayerPrefs.HasKey( OLLIE_UUID ) )
			{
				return PlayerPrefs.GetString( OLLIE_UUID );
			}
			else
			{
				return null;
			}
		}
		set
		{
			PlayerPrefs.SetString( OLLIE_UUID, value );
		}
	}

	public event EventHandler<OllieNameEventArgs> OllieNamed;
    /// <summary>
    /// Reads the name live from the first connected robot rather than from storage. With no robot
    /// connected it returns a fixed text instead of null, and in the editor any connection reads as
    /// a placeholder name.
    /// </summary>
    public string OllieName
    {
        get
        {
			if( RobotProvider.Instance.ConnectedRobots.Count > 0 )
			{
				if( Application.isEditor )
				{
					return "Editor Sphero";
				}
				return RobotProvider.Instance.ConnectedRobots[0].Name;
			}
			else
			{
				return "Not Connected";
			}
        }
        set
        {
			// Renames the robot and raises OllieNamed only outside the editor. The name is not
			// written to PlayerPrefs.
			if( RobotProvider.Instance.ConnectedRobots[0] != null && !Application.isEditor )
			{
				RobotProvider.Instance.ConnectedRobots[0].Name = value;
				
				if( OllieNamed != null )
				{
					OllieNamed( this, new OllieNameEventArgs{ Name = value } );
				}
			}
        }
    }

	/// <summary>
	/// Defaults to false on first read.
	/// </summary>
	public bool OllieHasBeenNamed
	{
		get
		{
			return GetBool( OLLIE_HAS_BEEN_NAMED );
		}
		set
		{
			SetBool( value, OLLIE_HAS_BEEN_NAMED );
		}
	}
	
	private const string PUSH_ENABLED = "PUSH_ENABLED";
	
	/// <summary>
	/// Coroutine that posts the name as a JSON body, with a token header derived from the device
	/// identifier. It yields until the request completes and only logs the outcome, so callers are
	/// never told whether it failed.
	/// </summary>
	private IEnumerator PushOllieName( string name )
	{
		string json = "{\"sphero\":{\"macAddress\":\"" + OllieUUID + "\",\"name\":\"" + name + "\"}}";

		string url = "https://devportal.example/api/v1/spheros/" + OllieUUID + "/name";

		
		string secret = MD5Helper.Md5Sum( SystemInfo.deviceUniqueIdentifier + "YOUR_SDK_SECRET" );
		Dictionary<string,string> headers = new Dictionary<string, string>();
		headers.Add("X-GO-SPHERO-SDK-TOKEN", SystemInfo.deviceUniqueIdentifier + ":" + secret);
		
		WWW www = new WWW( url, System.Text.Encoding.UTF8.GetBytes( json ), headers );
		
		yield return www;
		
		if( www.error != null )
		{
			DebugLogManager.LogWarning( "Error sending name to SpheroVerse: " + www.error, DebugLogManager.Category.None );
		}
		else
		{
			DebugLogManager.Log( "Sent name To SpheroVerse Success: " + www.text );

		}
	}

	/// <summary>
	/// The editor check comes first, so the editor gets its fixed string even when a robot is
	/// connected. On a device the version is read from the first robot's configuration on every
	/// call.
	/// </summary>
	public string FirmwareVersion
	{
		get
		{
			if( Application.isEditor )
			{
				return "Editor";
			}
			
			if( RobotProvider.Instance.ConnectedRobots.Count > 0 )
			{
				return RobotProvider.Instance.ConnectedRobots[0].ConfigurationControl.FirmwareVersion.ToString();
			}
			else
			{
				return "Not Connected";
			}
		}
	}
	
    /// <summary>
    /// Set once in Awake from stored data and only privately afterwards, so it stays true for the
    /// whole first session even though the stored flag is cleared straight away.
    /// </summary>
    public bool IsFirstRun
    {
        get; private set;
    }

	/// <summary>
	/// Because of the Conditional attribute, calls to this are removed from builds without
	/// UNITY_EDITOR, so IsFirstRun can only be forced in the editor.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	public void EDITORSetIsFirstRun( bool firstRun )
	{
		IsFirstRun = firstRun;
	}
	
	/// <summary>
	/// Defaults to true, unlike most stored flags here.
	/// </summary>
	public bool GyroMaxedFirstTime
	{
		get
		{
			return GetBool( FIRST_GYRO_MAXED_KEY, true );
		}
		set
		{
			SetBool( value, FIRST_GYRO_MAXED_KEY );
		}
	}

	/// <summary>
	/// Defaults to false, and ResetTutorials sets it back to false.
	/// </summary>
	public bool ShouldPlayTrickSummaries
	{
		get
		{
			return GetBool( SHOULD_PLAY_SUMMARY_KEY, false );
		}
		set
		{
			SetBool( value, SHOULD_PLAY_SUMMARY_KEY );
		}
	}

	public bool DoesAutoHeadingAdjust
	{
		get
		{
			return false;
		}
		set
		{
			SetBool( value, AUTO_HEADING_ADJUST_KEY );
		}
	}

    /// <summary>
    /// Sound is on by default.
    /// </summary>
    public bool HasSound 
	{
        get
		{
			return GetBool( ENABLE_SFX_KEY, true );
		}
        set
		{
			SetBool( value, ENABLE_SFX_KEY );
		}
    }

    /// <summary>
    /// Stored as the enum's int value; defaults to Free on first read.
    /// </summary>
    public LockOrientation LockedOrientation
	{
        get
		{
			if( !PlayerPrefs.HasKey( LOCK_ORIENTATION_KEY ) )
			{
				PlayerPrefs.SetInt( LOCK_ORIENTATION_KEY, (int)LockOrientation.Free );
				return LockOrientation.Free;
			}
			return (LockOrientation)PlayerPrefs.GetInt( LOCK_ORIENTATION_KEY );
		}
        // Every assignment, including the one in ResetSettings, logs an OrientationLocked
        // analytics event carrying the enum name, for example "Free".
        set
		{
			PlayerPrefs.SetInt( LOCK_ORIENTATION_KEY, (int)value );
			
			Dictionary<string, string> dataDictionary = new Dictionary<string, string>();
			
			string orientationString = Enum.GetName( typeof( LockOrientation ), value );
			dataDictionary.Add( "Orientation", orientationString );
			LazySingletonBehaviour<AnalyticsControl>.Instance.Log( "OrientationLocked", dataDictionary );
		}
    }


	/// <summary>
	/// Defaults to SoftRoom, stored as its int value.
	/// </summary>
	public DrivingSettingsPreset DrivingSettingsDefault 
	{
		get
		{
			if( !PlayerPrefs.HasKey( DRIVING_SETTINGS_KEY ) )
			{
				PlayerPrefs.SetInt( DRIVING_SETTINGS_KEY, (int)DrivingSettingsPreset.SoftRoom );
				
				return DrivingSettingsPreset.SoftRoom;
			}
			return (DrivingSettingsPreset)PlayerPrefs.GetInt( DRIVING_SETTINGS_KEY );
		}
		set
		{
			PlayerPrefs.SetInt( DRIVING_SETTINGS_KEY, (int)value );
		}
	}

	public event EventHandler<HandlingScaleEventArgs> HandlingValueChanged;
	public event EventHandler<AccelerationScaleEventArgs> AccelerationValueChanged;

	/// <summary>
	/// Static, so the event is always raised on the singleton Instance, with that instance as
	/// sender.
	/// </summary>
	private static void SendHandlingChangedEvent( float value )
	{
		if ( LazySingletonBehaviour<SettingsController>.Instance.HandlingValueChanged != null )
		{
			LazySingletonBehaviour<SettingsController>.Instance.HandlingValueChanged( LazySingletonBehaviour<SettingsController>.Instance, new HandlingScaleEventArgs { HandlingScale = value } );
		}
	}

	private static void SendAccelerationChangedEvent( float value )
	{
		if( LazySingletonBehaviour<SettingsController>.Instance.AccelerationValueChanged != null )
		{
			LazySingletonBehaviour<SettingsController>.Instance.AccelerationValueChanged( LazySingletonBehaviour<SettingsController>.Instance, new AccelerationScaleEventArgs { Acceleration = value } );
		}
	}
	
	/// <summary>
	/// Defaults to 0.5 on first read; unlike handling and acceleration, setting it raises no event.
	/// </summary>
	public float SpeedScale
	{
		get
		{
			if( !PlayerPrefs.HasKey( SPEED_SCALE_KEY ) )
			{
				PlayerPrefs.SetFloat( SPEED_SCALE_KEY, 0.5f );
				return PlayerPrefs.GetFloat( SPEED_SCALE_KEY );
			}
			return PlayerPrefs.GetFloat( SPEED_SCALE_KEY );
		}
		set
		{
			PlayerPrefs.SetFloat( SPEED_SCALE_KEY, value );
		}
	}
	/// <summary>
	/// Defaults to 0.45. Every assignment raises HandlingValueChanged with the new value, even when
	/// it is unchanged.
	/// </summary>
	public float HandlingScale
	{
		get
		{
			if( !PlayerPrefs.HasKey( HANDLING_SCALE_KEY ) )
			{
				PlayerPrefs.SetFloat( HANDLING_SCALE_KEY, 0.45f );
				return PlayerPrefs.GetFloat( HANDLING_SCALE_KEY );
			}
			return PlayerPrefs.GetFloat( HANDLING_SCALE_KEY );
	
		}
		set
		{
			PlayerPrefs.SetFloat( HANDLING_SCALE_KEY, value );
			SendHandlingChangedEvent( value );
		}
	}
	/// <summary>
	/// Defaults to 0.95. Every assignment raises AccelerationValueChanged with the new value.
	/// </summary>
	public float AccelerationScale
	{
		get
		{
			if( !PlayerPrefs.HasKey( ACCELERATION_SCALE_KEY ) )
			{
				PlayerPrefs.SetFloat( ACCELERATION_SCALE_KEY, 0.95f );
				return PlayerPrefs.GetFloat( ACCELERATION_SCALE_KEY );
			}
			return PlayerPrefs.GetFloat( ACCELERATION_SCALE_KEY );
		}
		set
		{
			PlayerPrefs.SetFloat( ACCELERATION_SCALE_KEY, value );
			SendAccelerationChangedEvent( value );
		}
	}


    
    /// <summary>
    /// Defaults to true, so tutorials play until something turns them off.
    /// </summary>
    public bool ShouldPlayTutorials 
	{
		get
		{
			return GetBool( SHOULD_PLAY_TUTORIALS, true );
		}
		set
		{
			SetBool( value, SHOULD_PLAY_TUTORIALS);
		}
	}

	/// <summary>
	/// Defaults to 0; the setter stores whatever it is given and does no counting itself.
	/// </summary>
	public int NumberOfPlays
	{
		get
		{
            if (!PlayerPrefs.HasKey(NUMBER_OF_PLAYS_KEY))
            {
                PlayerPrefs.SetInt(NUMBER_OF_PLAYS_KEY, 0);
            }
            return PlayerPrefs.GetInt(NUMBER_OF_PLAYS_KEY, 0);
		}
		set
		{
            PlayerPrefs.SetInt(NUMBER_OF_PLAYS_KEY, value);
		}
	}

	/// <summary>
	/// Stored as an int with default 0; no range is enforced.
	/// </summary>
	public int PushSetting
	{
		get
		{
			if( !PlayerPrefs.HasKey( PUSH_ENABLED ) )
            {
                PlayerPrefs.SetInt(PUSH_ENABLED, 0);
            }
			
            return PlayerPrefs.GetInt(PUSH_ENABLED, 0);
		}
		set
		{
            PlayerPrefs.SetInt(PUSH_ENABLED, value);
		}
	}
	
	public bool HasSeenSettings
	{
		get
		{
			return GetBool( SETTINGS_SEEN_KEY, false );
		}
		set
		{
			SetBool( value, SETTINGS_SEEN_KEY );
		}
	}
	
	/// <summary>
	/// In memory only, so it is null after each launch until assigned.
	/// </summary>
	public byte[] LastDriverNameBytes 
	{ 
		get; 
		set; 
	}

	public bool AlwaysAllowsSharingUserInfo
	{
		get
		{
			return GetBool( CAMERAMAN_ALWAYS_SHARE_USER_INFO, false );
		}
		set
		{
			SetBool( value, CAMERAMAN_ALWAYS_SHARE_USER_INFO );
		}
	}
	
	/// <summary>
	/// Stored through PlayerPrefsX as a string array. A missing key is first saved as an empty
	/// string and then read through PlayerPrefsX.
	/// </summary>
	public string[] AllowedCameramanDevices 
	{ 
		get
		{
			if( !PlayerPrefs.HasKey( CAMERAMAN_ALWAYS_ALLOW_DEVICES ) )
			{
				// set to empty
				PlayerPrefs.SetString( CAMERAMAN_ALWAYS_ALLOW_DEVICES, string.Empty );
			}
			return PlayerPrefsX.GetStringArray( CAMERAMAN_ALWAYS_ALLOW_DEVICES );
		}
		set 
		{ 
			PlayerPrefsX.SetStringArray( CAMERAMAN_ALWAYS_ALLOW_DEVICES, value );
		}
	}

    /// <summary>
    /// DontDestroyOnLoad keeps this object and its in-memory properties alive across scene loads.
    /// </summary>
    void Awake()
    {
		DontDestroyOnLoad( this );
		
        // Reads the stored flag with default true and then clears it, so only the very first
        // launch logs FirstRun; every later launch reads false.
        IsFirstRun = GetBool( FIRST_RUN_KEY, true );
        if( IsFirstRun )
        {
            LazySingletonBehaviour<AnalyticsControl>.Instance.Log("FirstRun");
            SetBool( false, FIRST_RUN_KEY);
        }
    }

	/// <summary>
	/// Tutorials play again, and trick summaries return to their off default.
	/// </summary>
	public void ResetTutorials()
	{
		ShouldPlayTutorials = true;
		ShouldPlayTrickSummaries = false;
	}

	/// <summary>
	/// Writes fixed values through the property setters, so handling, acceleration and orientation
	/// still raise their events and the analytics log. Speed is set to 0.6 here. Keys not touched
	/// here, such as the custom color position, naming flag, darkside flag and driving preset, keep
	/// their stored values.
	/// </summary>
	public void ResetSettings()
	{
		ResetTutorials();
		
		DoesAutoHeadingAdjust = false;
		
		LockedOrientation = LockOrientation.Free;
		
		SpeedScale = 0.6f;
		HandlingScale = 0.45f;
		AccelerationScale = 0.95f;
		
		NumberOfPlays = 0;

		HasSound = true;
		
		HasSeenSettings = false;

		CustomThemeColor = Color.black;
		ColorTheme = "default";
	}

	/// <summary>
	/// Stores the default when the key is missing, then reads it back. Any stored int other than 1,
	/// for example 2, reads as false.
	/// </summary>
	private static bool GetBool( string key, bool defaultValue = false )
	{
		if( !PlayerPrefs.HasKey( key ) )
		{
			PlayerPrefs.SetInt( key, defaultValue ? 1 : 0 );
		}
		
		return ( PlayerPrefs.GetInt( key ) == 1 );
	}
	
	/// <summary>
	/// Takes the value first and the key second, the reverse of GetBool's parameter order.
	/// </summary>
	private static void SetBool( bool value, string key )
	{
		int val = value ? 1 : 0;
		PlayerPrefs.SetInt( key, val );
	}
}


/// <summary>
/// Carries the new value to HandlingValueChanged listeners.
/// </summary>
[Serializable]
public sealed class HandlingScaleEventArgs : System.EventArgs
{
	public float HandlingScale { get; set; }
}
/// <summary>
/// Carries the new value to AccelerationValueChanged listeners.
/// </summary>
[Serializable]
public sealed class AccelerationScaleEventArgs : System.EventArgs
{
	public float Acceleration { get; set; }
}
/// <summary>
/// Carries the new robot name to OllieNamed listeners.
/// </summary>
[Serializable]
public sealed class OllieNameEventArgs : System.EventArgs
{
	public string Name { get; set; }
}
