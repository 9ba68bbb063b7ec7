/*
 * Rotates a transform about z to follow aim updates from the drag calibration. Each update
 * converts the aim angle from radians to degrees and adds it to the z angle captured on the first
 * update. The transform falls back to this object's own transform while _transform is null.
 */
using UnityEngine;
using Connection;
using Behaviours;

public class RotateGameObjectByAimingBehaviour : MonoBehaviour
{
    #region Public

    public Transform Transform
    {
        get
        {
            return _transform ?? transform;
        }
    }

    #endregion

    #region Private

    [SerializeField] DragCalibrateBehaviour _calibration;

    private Transform _transform;
    private float _startZ;
    /// <summary>
    /// The base angle is captured once, on the first update, and is not reset, so later aims keep
    /// the same base.
    /// </summary>
    private bool _hasCalibrated;

    #endregion

    #region Monobehaviour

    void Awake()
    {
        if(_calibration != null)
        {
            _calibration.AimUpdated += HandleAimUpdated;
        }
    }

    void OnDestroy()
    {
        if(_calibration != null)
        {
            _calibration.AimUpdated -= HandleAimUpdated;
        }
    }

    #endregion

    #region Private methods
    void HandleAimUpdated (object sender, AimingEventArgs e)
    {
        if(_hasCalibrated == false)
        {
            _startZ = Transform.localEulerAngles.z;
            _hasCalibrated = true;
        }

        var rads = e.CurrentAngle;
        var heading = GetHeadingFromRadians(rads);

        heading = heading + _startZ;

        var vector = Transform.localEulerAngles;
        vector.z = heading;
        Transform.localEulerAngles = vector;
    }

    /// <summary>
    /// For example, π/2 radians gives 90 degrees.
    /// </summary>
    private float GetHeadingFromRadians(float radians)
    {
        return radians / (Mathf.PI * 2) * 360;
    }
    #endregion
}
