/*
 * Drives robot aiming from a one-finger rotation gesture reported by DragCalibrateBehaviour. When
 * aiming starts, the correction is reset and aim is started on the movement controller. Each
 * update turns the gesture angle, minus the correction, into an aim value. When aiming ends, the
 * controller is calibrated and aim is ended, then AimEnded is raised. Pause and resume keep the
 * aim continuous while the finger is lifted and put back, and robot calls are skipped until the
 * connection supplies the controller.
 */
using System;
using Connection;
using UnityEngine;


public class AimOllieOneTouchBehaviour : MonoBehaviour {
	#region Fields
	[SerializeField]
	private ConnectionControlBehaviour _connectionControl;
	[SerializeField]
	private DragCalibrateBehaviour _calibration;
	#endregion
    
    #region Member Variables
    private Drive.MovementController _movementController;
    
    private float _pausedAngle;
    
    /// <summary>
    /// Sum of the angle jumps seen across pause and resume pairs, in radians. It is subtracted from
    /// every updated angle so the aim continues from where it was paused.
    /// </summary>
    private float _correction;
	#endregion

	#region Public Events

	public event EventHandler<AimEventArgs> AimStarted;

	public event EventHandler<AimEventArgs> AimEnded;

	#endregion

	#region Unity Methods

	private void Awake() {
		_calibration.AimStarting += HandleAimStarting;
		_calibration.AimEnded += HandleAimEnded;
		_calibration.AimUpdated += HandleAimUpdated;
		_calibration.AimPaused += HandleAimPaused;
		_calibration.AimResumed += HandleAimResumed;
		
		if(_connectionControl != null) {
			_connectionControl.Initialized += HandleMovementControllerAvailable;
		}
	}

	#endregion

	#region Private Methods

	private void HandleAimResumed (object sender, AimingEventArgs e) {
		float resumedAngle = e.CurrentAngle;
		// Example: the aim is paused at 1.0 rad and the finger comes back at 2.5 rad, so the
		// correction grows by 1.5. A later update at 2.7 then aims at 1.2.
		float delta = resumedAngle - _pausedAngle;
		
        _correction += delta;
		DebugLogManager.Log("AimOllieOneTouchBehaviour+HandleAimResumed: correction: " + _correction, DebugLogManager.LogLevel.Info);
	}

	private void HandleAimPaused (object sender, AimingEventArgs e) {
		_pausedAngle = e.CurrentAngle;
		
        if(_movementController != null) {
            _movementController.PauseAim();
        }
		DebugLogManager.Log("AimOllieOneTouchBehaviour+HandleAimPaused: paused: " + _pausedAngle, DebugLogManager.LogLevel.Info);
	}

	private void HandleMovementControllerAvailable(object sender, ConnectionInitializedEventArgs e) {
		_movementController = e.MovementController;
	}

	private void OnDestroy() {
		
		if(_calibration != null) {
			_calibration.AimStarting -= HandleAimStarting;
			_calibration.AimEnded -= HandleAimEnded;
			_calibration.AimUpdated -= HandleAimUpdated;
			_calibration.AimPaused -= HandleAimPaused;
			_calibration.AimResumed -= HandleAimResumed;
		}
        if(_connectionControl != null) {
			_connectionControl.Initialized -= HandleMovementControllerAvailable;
        }
	}

	public void SendAimEndedEvent(AimEventArgs aimEventArgs) {
		if (AimEnded != null) {
			AimEnded (this, aimEventArgs);
		}
	}

	private void HandleAimEnded(object sender, AimingEventArgs e) {
		if(_movementController != null) {
			_movementController.Calibrate();
			_movementController.EndAim();
		}
		SendAimEndedEvent (new AimEventArgs ());
	}

	private void HandleAimUpdated(object sender, AimingEventArgs e) {
		if(_movementController != null) {
			_movementController.Aim(GetDeltaFromRadians(e.CurrentAngle - _correction));
		}
	}

	private void HandleAimStarting(object sender, AimingEventArgs e) {
		_correction = 0;
		_pausedAngle = 0;
		DebugLogManager.Log("AimOllieOneTouchBehaviour+HandleAimStarting", DebugLogManager.LogLevel.Info);
		if(_movementController != null) {
			_movementController.StartAim();
		}

		if(AimStarted != null) {
			AimStarted (this, new AimEventArgs ());
		}
	}

	private float GetDeltaFromRadians(float currentAngle) {
		// Maps one full turn onto a falling scale: 0 rad gives 1, π gives 0.5 and 2π gives 0.
		return 1.0f - (currentAngle / (Mathf.PI * 2.0f));
	}

	#endregion
}
