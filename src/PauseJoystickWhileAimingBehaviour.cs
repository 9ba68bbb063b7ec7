using UnityEngine;

/// <summary>
/// In addition to pausing the JoystickTouch during aiming, aim also has some extra Joystick
/// logic to wait for the center to be pressed before re-enabling the JoystickTouch
/// </summary>
public class PauseJoystickWhileAimingBehaviour : MonoBehaviour 
{
    #region Private

    [SerializeField] private JoystickTouch _joystick;
    [SerializeField] private DragCalibrateBehaviour _calibrate;

    #endregion

    #region Monobehaviour

    /// <summary>
    /// Disables the joystick for the whole aim session, from AimStarting until AimEnded.
    /// </summary>
    void Awake()
    {
        _calibrate.AimStarting += HandleAimStarting;
        _calibrate.AimEnded += HandleAimEnded;
    }

    void OnDestroy()
    {
        if(_calibrate != null)
        {
            _calibrate.AimStarting -= HandleAimStarting;
            _calibrate.AimEnded -= HandleAimEnded;
        }
    }

    #endregion

    #region Callback

    void HandleAimEnded (object sender, AimingEventArgs e)
    {
        _joystick.IsPaused = false;
    }

    void HandleAimStarting (object sender, AimingEventArgs e)
    {
        _joystick.IsPaused = true;
    }

    #endregion
}
