/*
 * Runs a drag calibration from one button. A press while calibration is off starts it and raises
 * TouchStarted, and a press while it is running or paused resumes it. Releasing pauses an active
 * calibration and always raises TouchEnded. A click stops calibration, except the click ending the
 * press that started it, so the first tap only begins calibration. Press and click arrive as
 * OnPress and OnClick messages with the touch taken from UICamera.currentTouch.
 */
using UnityEngine;
using System;

public class OneTouchCalibrateButton : MonoBehaviour 
{
    #region Events

    public event EventHandler<EventArgs> TouchStarted;
    public event EventHandler<EventArgs> TouchEnded;

    #endregion

    #region Public properties

    public DragCalibrateBehaviour OneTouchCalibrate
    {
        get { return _calibrateTarget; }
        set { _calibrateTarget = value; }
    }

    #endregion

    #region Private

    [SerializeField] private DragCalibrateBehaviour _calibrateTarget;
    /// <summary>
    /// True from the press that starts calibration until the next press, which resumes instead.
    /// </summary>
    private bool _isFirstPress;

    #endregion

    #region Monobehaviour

    private void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            HandlePressed();
        }
        else
        {
            HandleUnpressed();
        }
    }

    private void OnClick()
    {
        // Skips the click that completes the starting press; later clicks stop calibration.
        if(_isFirstPress == false && IsCalibrationOff() == false)
        {
            _calibrateTarget.StopCalibration();
        }
    }

    #endregion

    #region Private methods

    private void HandlePressed()
    {
        if(IsCalibrationOff())
        {
            _isFirstPress = true;
            _calibrateTarget.StartCalibration(UICamera.currentTouch);

            if(TouchStarted != null)
            {
                TouchStarted(this, EventArgs.Empty);
            }
        }
        else
        {
            _calibrateTarget.ResumeCalibration(UICamera.currentTouch);
            _isFirstPress = false;
        }
    }

    private void HandleUnpressed()
    {
        // Pauses only while actively calibrating, so releasing while calibration is off or already
        // paused changes nothing.
        if(IsCalibrating())
        {
            _calibrateTarget.PauseCalibration();
        }

        if(TouchEnded != null)
        {
            TouchEnded(this, EventArgs.Empty);
        }
    }

    private bool IsCalibrationOff()
    {
        return _calibrateTarget.State == DragCalibrateBehaviour.CalibrationState.Off;
    }

    private bool IsCalibrating()
    {
        return _calibrateTarget.State == DragCalibrateBehaviour.CalibrationState.Calibrating;
    }

    #endregion
}
