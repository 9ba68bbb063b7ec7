/*
 * In Awake, subscribes HandleClicked to the linked click component's Clicked event and caches the
 * settings controller.
 */
using System;
using UnityEngine;

public class EmailSettingsOnClickBehaviour : MonoBehaviour
{
	[SerializeField]
	private SendEventOnClickBehaviour _clickBehaviour;
	
	private SettingsController _settings;
	
	void Awake()
	{
		_clickBehaviour.Clicked += HandleClicked;
		_settings = LazySingletonBehaviour<SettingsController>.Instance;
	}
	
	private void HandleClicked(object sender, EventArgs e)
	{
	}
}
