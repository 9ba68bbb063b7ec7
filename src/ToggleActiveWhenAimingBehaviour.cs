using UnityEngine;
using System;

/// <summary>
/// A behaviour to toggle an object's active status while aiming. 
/// Note: This adds a one-page restriction to the app. 
/// </summary>
public class ToggleActiveWhenAimingBehaviour : MonoBehaviour
{
	/// <summary>
	/// What game objects to enable or disable while aiming.
	/// </summary>
	[Serializable]
	private enum ActiveState
	{
		Active, Inactive
	}
	
	[SerializeField]
	private DragCalibrateBehaviour
		_oneTouchCalibrate;

	[SerializeField]
	private ActiveState _stateWhileAiming = ActiveState.Inactive;

	/// <summary>
	/// Subscribes in Awake so the handlers are attached before any aim event, even if this object
	/// starts inactive.
	/// </summary>
	private void Awake ()
	{
		//subscribe to the aiming events
		_oneTouchCalibrate.AimStarting += HandleAimStarting;
		_oneTouchCalibrate.AimEnded += HandleAimEnded;
	}

	private void Start ()
	{
		// Starts in the not-aiming state: visible only when the object is meant to be hidden while
		// aiming.
		gameObject.SetActive (_stateWhileAiming == ActiveState.Inactive);
	}

	/// <summary>
	/// Handles the aiming has ended
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">event args.</param>
	private void HandleAimEnded (object sender, AimingEventArgs e)
	{
		// Restores the not-aiming state, the inverse of the aim-start handler.
		gameObject.SetActive (_stateWhileAiming == ActiveState.Inactive);
	}

	/// <summary>
	/// Handles the aiming has started.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">Event args.</param>
	private void HandleAimStarting (object sender, AimingEventArgs e)
	{
		// Active only when configured to show while aiming.
		gameObject.SetActive (_stateWhileAiming == ActiveState.Active);
	}
}
