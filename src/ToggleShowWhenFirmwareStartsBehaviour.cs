using UnityEngine;
using System;

/// <summary>
/// A behaviour to toggle an object depending on when firmware starts updating.
/// </summary>
/// <remarks>
/// This behaviour should live in a persistent scene. Since this uses Unity's event subscription 
/// system, object disposition will matter.
/// </remarks>
public class ToggleShowWhenFirmwareStartsBehaviour : MonoBehaviour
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
	/// Subscribes in Awake; the object may deactivate itself in Start, and an inactive object still
	/// receives events through this subscription.
	/// </summary>
	private void Awake ()
	{
		_firmwareUpdater.FirmwareUpdateStarted += HandleRobotFirmwareStartedUpdate;
	}

	private void Start ()
	{
		// Applies the configured initial visibility until the first update starts.
		gameObject.SetActive (_initialState == ShowOption.Show);
	}

	private void HandleRobotFirmwareStartedUpdate (object sender, EventArgs e)
	{
		gameObject.SetActive (_onFirmwareUpdate == ShowOption.Show);
	}
}
