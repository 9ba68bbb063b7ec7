/*
 * Copies the settings controller's AppVersion string into the assigned label once, at Start.
 */
using UnityEngine;

public class AppVersionBehaviour : MonoBehaviour 
{
	[SerializeField]
	private UILabel _label;
	
	private SettingsController _controller;
	
	void Awake()
	{
		_controller = LazySingletonBehaviour<SettingsController>.Instance;
	}
	
	void Start ()
	{
		_label.text = _controller.AppVersion;
	}
}
