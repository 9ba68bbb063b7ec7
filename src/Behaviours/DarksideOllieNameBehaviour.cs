/*
 * Manages the robot name input field. On start it shows a localized prompt, a not-connected
 * message or the saved name, and it limits typed input by UTF-8 byte length. A non-empty
 * submission may be rejected with a tween and replaced by a random name from a pool that Awake
 * loads from a text file in streaming assets, and that replacement is saved as the name. Once the
 * try counter passes the configured maximum, the typed name is saved and the counter restarts, so
 * the cycle of rejections begins again. Each non-empty submission is logged to analytics.
 */
using System;
using System.IO;
using UnityEngine;

namespace Behaviours
{
	[RequireComponent(typeof(UIInput))]
	public class DarksideOllieNameBehaviour : MonoBehaviour
	{
		[SerializeField]
		private UILabel _label;
		[SerializeField]
		private LabelLocalizerBehavior _labelLocalizer;
		[SerializeField]
		private UITweener _notInMyHouseTween;
		
		[SerializeField]
		private string _nameRobotKey;
		
		[SerializeField]
		private string _notConnectedKey;
	
		/// <summary>
		/// Because the counter starts at 0 and the check is &lt;=, one more submission than this
		/// value is rejected: with 2, the first three are replaced and the fourth is kept.
		/// </summary>
		[SerializeField]
		private int _maxTriesBeforeAllowingName;
	
		/// <summary>
		/// A limit in UTF-8 bytes, not characters, enforced by Validator; with 12, twelve ASCII
		/// letters fit but only four three-byte characters.
		/// </summary>
		[SerializeField]
		private int m_nameMaxByteLength;
	
		/*
		 * cache
		 */
		private UIInput _inputField;
		
		/*
		 * controllers
		 */
		private SettingsController _settingsControl;
		
		/*
		 * misc
		 */
		private string[] _darksideNames; 
	
		/// <summary>
		/// Counts rejected submissions since the last accepted one.
		/// </summary>
		private int _nameChangeTryCounter;
	
		/// <summary>
		/// Returns how many bytes a string takes in UTF-8. Validator uses it on both the current
		/// text and the candidate character.
		/// </summary>
		private ByteLengthCheckDelegate m_byteLengthCheck = s => new System.Text.UTF8Encoding().GetByteCount(s);
	
		#region Initialization
		
		/*----------------------------------------------------------------------
		 * Awake
		 * get the settings controller and load the name pool
		 *----------------------------------------------------------------------*/	
		void Awake()
		{
			// The settings controller is cached here so Start can read the saved name.
			_settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
			
			// The name pool is loaded in Awake, so it is ready before any submission.
			PopulateDarksideNameArray();
		}
		
		void Start()
		{
			_inputField = GetComponent<UIInput>();
			// Every typed character now passes through Validator before it enters the field.
			_inputField.onValidate = Validator;
		
			// Three display cases. With no saved name, the localizer shows the prompt key. With
			// the literal "Not Connected", it shows the not-connected key. Any other name is
			// written straight to the label.
			if(string.IsNullOrEmpty(_settingsControl.OllieName))
			{
				_labelLocalizer.Key = _nameRobotKey;
			}
			else if(_settingsControl.OllieName == "Not Connected")
			{
				_labelLocalizer.Key = _notConnectedKey;
			}
			else
			{
				_label.text = _settingsControl.OllieName;
			}
		}
		#endregion
		#region Name Helpers
		
		/*----------------------------------------------------------------------
		 * GetRandomDarksideName
		 * get a random name from darkside name pool
		 *----------------------------------------------------------------------*/	
		private string GetRandomDarksideName()
		{
			System.Random rand = new System.Random();
			// The upper bound is exclusive, so the index covers every name from the first to the
			// last.
			int index = rand.Next(0, _darksideNames.Length);
			
			return _darksideNames[index];
		}

		private void PopulateDarksideNameArray()
		{
			String path = Path.Combine(Application.streamingAssetsPath, "EvilNames.txt");
			// When the file is absent, the array is left null.
			if(File.Exists(path))
			{
				// Each line of the file becomes one name.
				string [] names = File.ReadAllLines(path);
				_darksideNames = new string[names.Length];
				names.CopyTo(_darksideNames, 0);
			}
		}
		#endregion
		#region Event Handlers
		/*----------------------------------------------------------------------
		 * OnClick
		 * switch to portrait orientation on click
		 *----------------------------------------------------------------------*/	
		void OnClick()
		{
			DebugLogManager.Log("OllieNameBehaviour+OnClick", DebugLogManager.LogLevel.Info, 1);
			// Requests portrait orientation whenever the field is clicked.
			iOSDeviceOrientationReporter.SetPortraitOrientation();
		}
		
		/*----------------------------------------------------------------------
		 * OnSubmit
		 * on submit new name
		 *----------------------------------------------------------------------*/	
		public void OnSubmit()
		{
			// An empty submission changes nothing: no counter change, no save and no analytics
			// entry.
			if(!string.IsNullOrEmpty(_inputField.value))
			{
				if( _nameChangeTryCounter <= _maxTriesBeforeAllowingName )
				{
					//say not in my house
					_notInMyHouseTween.ResetToBeginning();
					_notInMyHouseTween.PlayForward();
				
					// Replaces what the user typed with a random name from the pool, and that
					// replacement is what gets saved below.
					_inputField.value = GetRandomDarksideName();
				
					//update input counter
					_nameChangeTryCounter ++;
				
					//save settings
					_settingsControl.OllieName = _inputField.value;
					
				}
				else
				{
					//reset counter
					_nameChangeTryCounter = 0;
				
					// save settings controller
					_settingsControl.OllieName = _inputField.value;
				}
				// Logged for rejected and accepted submissions alike.
				LazySingletonBehaviour<AnalyticsControl>.Instance.Log("Menu-NamedOllie", false);
			}
		}
		
		private char Validator(string currentText, int charIndex, char nextChar)
		{
			// Returning '\0' rejects the character, so a name never contains a newline.
			if(nextChar == '\n')
				return '\0';
			int currentCount = m_byteLengthCheck(currentText);
			int nextCharCount = m_byteLengthCheck(System.Convert.ToString(nextChar));
			// With a limit of 12 and 11 bytes already typed, an ASCII letter (1 byte) fits but 'é'
			// (2 bytes) is rejected.
			if(currentCount + nextCharCount > m_nameMaxByteLength)
				return '\0';
			return nextChar;
		}
	
		/// <summary>
		/// Signature of m_byteLengthCheck: string in, byte count out.
		/// </summary>
		private delegate int ByteLengthCheckDelegate(string s);
		#endregion
	}
}
