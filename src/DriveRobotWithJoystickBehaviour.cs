/*
 * Drives the robot from an on-screen joystick: each position change passes the joystick's
 * normalized vector to the controller's Drive. The robot is stopped when the drag ends, when the
 * component is disabled or destroyed, or when the app pauses. The controller arrives from the
 * connection's Initialized event. At that moment its dead zone, padding, curve exponent and
 * minimum speed scale are copied from the inspector values. Until the controller arrives, every
 * call is skipped.
 */
using System;
using Connection;
using Drive;
using UnityEngine;

/// <summary>
/// Drive robot with joystick behaviour.
/// </summary>
public class DriveRobotWithJoystickBehaviour : MonoBehaviour {
	#region Fields

	private IJoystickControlable _joystickController;

	[SerializeField]
	private float _deadZone = 0.1f;

	[SerializeField]
	[Tooltip("This is the amount that the max speed level is reduced. For instance, if it is set to 0.1, then 0.9 magnitude will be full speed.")]
	private float _padding = 0.1f;

	[SerializeField]
	[Tooltip("This is the curve of the velocity that will come from the joystick. A value of 2 will have a squared curve. 1 is normal. Less than one has a hump.")]
	private float _velocityCurveExponent = 2f;

	[SerializeField]
	private ConnectionControlBehaviour _connectionControl;

	[SerializeField]
	private JoystickTouch _joystickTouch;

	[SerializeField]
	[Range(0.0F, 1.0F)]
	[Tooltip("This is the minimum that the speed scale can be. If the user has his speed scale at 0, the full speed will be this.")]
	private float _minSpeedScale = 0.3f;

	#endregion
	#region Properties

	/// <summary>
	/// Gets or sets the joystick controller.
	/// </summary>
	/// <value>The joystick controller.</value>
	public IJoystickControlable JoystickController {
		get {
			return _joystickController;
		}
		set {
			// The value must not be null, since it is configured before being stored. Inspector
			// changes made later are not pushed to an existing controller.
			value.Deadzone = _deadZone;
			value.Padding = _padding;
			value.Exponent = _velocityCurveExponent;
			value.MinSpeedScale = _minSpeedScale;

			_joystickController = value;

		}
	}

	#endregion
	#region Unity Methods

	private void Awake () {
		// Both references are used here without null checks and must be assigned in the inspector,
		// unlike in OnDestroy, which tolerates them being missing.
		_joystickTouch.DriveStarted += HandleDriveStarted;
		_joystickTouch.PositionChanged += HandlePositionChanged;
		_joystickTouch.DriveEnded += HandleDriveEnded;

		_connectionControl.Initialized += HandleMovementControllerAvailable;
	}

	private void HandleMovementControllerAvailable(object sender, ConnectionInitializedEventArgs e) {
		JoystickController = e.MovementController;
	}
	
	private void OnDestroy() {
		if(_joystickTouch != null) {
			_joystickTouch.DriveStarted -= HandleDriveStarted;
			_joystickTouch.PositionChanged -= HandlePositionChanged;
			_joystickTouch.DriveEnded -= HandleDriveEnded;		
		}

		if(JoystickController != null) {
			JoystickController.Stop();
		}

		if(_connectionControl != null) {
			_connectionControl.Initialized -= HandleMovementControllerAvailable;
		}
	}

	private void HandleDriveStarted (object sender, JoystickPositionEventArgs e) {
		if(JoystickController != null) {
		}
	}

	private void OnDisable () {
		// Stops the robot whenever the component is disabled, whether or not a drag was in
		// progress.
		if(JoystickController != null) {
			JoystickController.Stop();
		}
	}

	private void HandleDriveEnded (object sender, JoystickPositionEventArgs e) {
		if(JoystickController != null) {
			JoystickController.Stop();
		}
	}

	private void HandlePositionChanged (object sender, JoystickPositionEventArgs e) {
		if((JoystickController != null)) {
			JoystickController.Drive (e.NormalizedVector);
		}
	}


	private void OnApplicationPause(bool paused) {
		// Only the pause transition stops the robot; resuming sends nothing until the joystick
		// next moves.
		if(paused) {
			if(JoystickController != null) {
				JoystickController.Stop();
			}
		}
	}
	#endregion
}
