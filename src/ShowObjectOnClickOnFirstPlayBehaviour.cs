/*
 * Activates a target object when this object is pressed down, but only while the settings
 * controller reports the first run. Releases and later runs do nothing.
 */
using UnityEngine;

public class ShowObjectOnClickOnFirstPlayBehaviour : MonoBehaviour 
{
	#region Fields
	//Editor exposed
	[SerializeField] GameObject _objectToShow;
	
	//PrivateVariables
	SettingsController _settingsController;
	
	#endregion
	
	#region First call
	void Awake ()
	{
		_settingsController = LazySingletonBehaviour<SettingsController>.Instance;
	}
	
	#endregion
	
	#region Event Handlers
	void OnPress (bool pressed)
	{
		if(pressed && _settingsController.IsFirstRun)
		{
			_objectToShow.SetActive(true);
		}
	}
	#endregion
}
