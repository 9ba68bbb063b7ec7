using UnityEngine;
using System;

/// <summary>
/// A behaviour to toggle an object depending on when firmware stops updating.
/// </summary>
/// <remarks>
/// This behaviour should live in a persistent scene. Since this uses Unity's event subscription 
/// system, object disposition will matter.
/// </remarks>
public class ToggleShowWhenFirmwareUpdateEndsBehaviour : MonoBehaviour
{
	[Serializable]
	private enum ShowOption
	{
		Show, Hide
	}
	
	[SerializeField]
	private FirmwareUpdaterBehaviour _firmwareUpdater;
	
	[SerializeField]
	private ShowOption _onFirmwareUpdate;

	[SerializeField]
	private ShowOption _initialState = ShowOption.Hide;
	
	/// <summary>
	/// Subscribes in Awake so the handler survives this object being hidden by Start.
	/// </summary>
	private void Awake ()
	{
		_firmwareUpdater.FirmwareIsGood += HandleFirmwareIsGood;
	}
	
	private void Start ()
	{
		// Hidden by default until the firmware is reported good.
		gameObject.SetActive (_initialState == ShowOption.Show);
	}
	
	private void HandleFirmwareIsGood (object sender, EventArgs e)
	{
		// Applies the configured visibility once firmware is reported good.
		gameObject.SetActive (_onFirmwareUpdate == ShowOption.Show);
	}
}
