/*
 * Ends drag calibration when the center control is touched, but only while calibration is running
 * or paused. Touches with calibration off do nothing.
 */
using UnityEngine;

public class StopAimingOnCenterTouchBehaviour : MonoBehaviour 
{
    #region Private variables

    [SerializeField] private CenterTouchBehaviour _centerTouch;

    [SerializeField] private DragCalibrateBehaviour _calibrate;

    #endregion

    #region Monobehaviour

    void Awake()
    {
        _centerTouch.CenterTouched += HandleCenterTouched;
    }

    void OnDestroy()
    {
        if(_centerTouch != null)
        {
            _centerTouch.CenterTouched -= HandleCenterTouched;
        }
    }

    #endregion

    #region Callbacks

    void HandleCenterTouched (object sender, PositionEventArgs e)
    {
        if(ShouldStopCalibration())
        {
            _calibrate.StopCalibration();
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Any state other than Calibrating or Paused leaves calibration alone.
    /// </summary>
    private bool ShouldStopCalibration()
    {
        return _calibrate.State == DragCalibrateBehaviour.CalibrationState.Calibrating
            || _calibrate.State == DragCalibrateBehaviour.CalibrationState.Paused;
    }

    #endregion
}
