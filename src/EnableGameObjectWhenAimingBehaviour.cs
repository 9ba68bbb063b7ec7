/*
 * Shows a target game object only while a drag calibration is active. It is activated on
 * AimStarting and deactivated on AimEnded, and pause and resume leave it unchanged.
 */
using UnityEngine;

/// <summary>
/// Enable game object when aiming behaviour.
/// </summary>
public class EnableGameObjectWhenAimingBehaviour : MonoBehaviour {
	#region Fields

	[SerializeField]
	private GameObject _gameObject;

	[SerializeField]
	private DragCalibrateBehaviour _calibration;

	#endregion
	#region Unity Methods

	private void Awake () {
		if(_calibration != null) {
			_calibration.AimStarting += HandleAimStarting;
			_calibration.AimEnded += HandleAimEnded;
		}
	}

	private void Start () {
		// The starting visibility follows the state at Start, where only Calibrating counts as
		// active, so a session already Paused starts hidden.
		_gameObject.SetActive(IsCalibrating());
	}
    
    #endregion

    #region Private Methods

    private bool IsCalibrating() {
		return _calibration.State == DragCalibrateBehaviour.CalibrationState.Calibrating;
	}

	private void OnDestroy () {
		if(_calibration != null) {
			_calibration.AimStarting -= HandleAimStarting;
			_calibration.AimEnded -= HandleAimEnded;
		}
	}

	private void HandleAimEnded (object sender, AimingEventArgs e) {
		_gameObject.SetActive(false);
	}

	private void HandleAimStarting (object sender, AimingEventArgs e) {
		_gameObject.SetActive(true);
	}
	#endregion
}
