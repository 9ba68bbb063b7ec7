/*
 * Tracks device orientation from the accelerometer and raises OrientationChanged when the device
 * settles into a new portrait or landscape pose. Outside the editor, each Update low-pass filters
 * x and y acceleration and classifies it against a tilt-dependent dead zone. A change is reported
 * only when the raw orientation differs from the last reported one and no lock is active. A lock
 * count, a force lock and a settings lock can each hold the orientation, and releasing locks
 * re-reads the sensor. Direct flips between the two landscape sides are not treated as a change.
 */
using UnityEngine;
using SpheroUnityPlugin.Utils;
using StagePresentation.Conditions;
using System.Diagnostics;
using System;

public class DeviceOrientationBehaviour : LazySingletonBehaviour<DeviceOrientationBehaviour>, IOrientationStateMonitor
{
    /// <summary>
    /// Weight of the newest sample in the low-pass filter: 0.1 new against 0.9 old, so a step
    /// change reaches about 65% after ten frames (1 - 0.9^10).
    /// </summary>
    const float FILTERING_FACTOR = 0.1f;
    /// <summary>
    /// Base classification threshold, which GetRotationZone lowers as the device stands upright.
    /// </summary>
    const float ROTATION_DEAD_ZONE = 0.65f;

    /// <summary>
    /// Handles transition states. Do not attach receivers; use this.LastGoodOrientation to
    /// track in-game orientation.
    /// </summary>
    private DeviceOrientation _rawOrientation;

    /// <summary>
    /// Raw orientation at the last evaluated change, used by HasMovedThroughPortrait to detect real
    /// transitions.
    /// </summary>
    private DeviceOrientation _previousOrientation;

    private Vector3 _filteredAcceleration;

    /// <summary>
    /// Nesting count driven by AddLockCount and RemoveLockCount; it never goes below zero.
    /// </summary>
    private int _lockOrientationCount;

    SettingsController SettingsControl
    {
        get
        {
            return LazySingletonBehaviour<SettingsController>.Instance;
        }
    }

    /// <summary>
    /// Should the orientation be locked?
    /// </summary>
    public bool ShouldLockOrientation
    {
        get
        {
            // Settings locks are not part of this check; they act earlier, in
            // GetCurrentRawOrientation.
            return _lockOrientationCount > 0 || IsForceLocked;
        }
    }
    
    public bool IsForceLocked { get; private set; }

    #region IOrientationStateMonitor implementation

    public event EventHandler<OrientationChangedEventArgs> OrientationChanged;

    public DeviceOrientation LastGoodOrientation { get; private set; }

    public DeviceOrientation RawOrientation {
        get
        {
            return _rawOrientation;
        }
        private set
        {
            _rawOrientation = value;
        }
    }

    /// <summary>
    /// Any value other than the two landscape sides reads as Portrait.
    /// </summary>
    public string OrientationString {
        get
        {
            if (LastGoodOrientation == DeviceOrientation.LandscapeLeft)
            {
                return "LandscapeLeft";
            }
            else if (LastGoodOrientation == DeviceOrientation.LandscapeRight)
            {
                return "LandscapeRight";
            }
            return "Portrait";
        }
    }

    #endregion


    #region MonoBehaviour Methods

    void Awake()
    {
        _filteredAcceleration = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// The starting orientation is reported once even though nothing changed, so only listeners
    /// attached before Start receive it.
    /// </summary>
    void Start()
    {
        InitializeOrientationState();

        if (OrientationChanged != null)
        {
            OrientationChanged(this, new OrientationChangedEventArgs() { CurrentOrientation = LastGoodOrientation });
        }
    }

    void InitializeOrientationState()
    {
        RawOrientation = GetCurrentRawOrientation();
        LastGoodOrientation = RawOrientation;
        _previousOrientation = RawOrientation;
    }

    /// <summary>
    /// Sensor polling runs only in player builds; in the editor nothing here changes
    /// RawOrientation.
    /// </summary>
    void Update()
    {
        if (!Application.isEditor)
        {
            RawOrientation = GetCurrentRawOrientation();

            if (HasMovedThroughPortrait())
            {
                EvaluateOrientationUpdate();
            }
        }
    }

    /// <summary>
    /// The new raw value becomes previous before the decision, so the same pose is not evaluated
    /// again next frame. Under a force lock the report happens anyway, but the raw value then
    /// equals LastGoodOrientation.
    /// </summary>
    void EvaluateOrientationUpdate()
    {
        _previousOrientation = RawOrientation;

        if (ShouldReportOrientationChange())
        {
            ReportOrientationChange();
        }
        else if (IsForceLocked)
        {
            ReportOrientationChange();
        }
    }
    #endregion

    #region Lock Orientation
    public void AddLockCount()
    {
        _lockOrientationCount++;
    }

    /// <summary>
    /// Clamping tolerates extra removals. Reaching zero calls SetToCurrentOrientation, whose own
    /// lock check still applies.
    /// </summary>
    public void RemoveLockCount()
    {
        _lockOrientationCount--;
        
        if(_lockOrientationCount <= 0)
        {
            _lockOrientationCount = 0;
            SetToCurrentOrientation();
        }
    }

    public void ForceLock()
    {
        IsForceLocked = true;
    }

    public void RemoveForceLock()
    {
        IsForceLocked = false;

        if(!ShouldLockOrientation)
        {
            SetToCurrentOrientation();
        }        
    }
    #endregion

    /// <summary>
    /// Compare device acceleration to threshold to determine current device orientation.
    /// </summary>
    /// <returns>The current raw orientation.</returns>
    DeviceOrientation GetCurrentRawOrientation()
    {
        // Locked states return before sampling, so the filter keeps its old values and resumes
        // from them after unlocking.
        if (HasLockCondition())
        {
            return GetLockedOrientation();
        }

        Vector3 unfiltered = Input.acceleration;
        _filteredAcceleration = GetFilteredAcceleration(unfiltered);

        // The unfiltered vector supplies only the z tilt; the x and y tests read the filtered
        // values.
        return GetOrientationFromAcceleration(unfiltered);
    }

    /// <summary>
    /// Force the orientation to the given value, without checking Input.acceleration or
    /// the lock state. An OrientationChanged event is always raised.
    /// </summary>
    /// <param name="orientation">The new orientation.</param>
    public void ForceOrientation(DeviceOrientation orientation)
    {
        RawOrientation = orientation;
        LastGoodOrientation = RawOrientation;

        ReportOrientationChange();
    }

    DeviceOrientation GetOrientationFromAcceleration(Vector3 currentAcceleration)
    {
        // Portrait wins when y dominates x and lies beyond the zone. Otherwise x beyond the zone
        // picks a landscape side, and anything in between keeps the last reported orientation.
        float yAxisZone = GetRotationZone(currentAcceleration);
        
        if (HasPrevelentYAxialAcceleration() && IsWithinYAxisZone(yAxisZone))
        {
             return DeviceOrientation.Portrait;
        }

        if (_filteredAcceleration.x < -yAxisZone)
        {
            return DeviceOrientation.LandscapeLeft;
        }
        
        if (_filteredAcceleration.x > yAxisZone)
        {
            return DeviceOrientation.LandscapeRight;
        }

        return LastGoodOrientation;
    }

    /// <summary>
    /// Upright devices get a smaller threshold: |z| = 0 gives 0.65 - 0.5 = 0.15, |z| = 0.5 gives
    /// 0.4, and a flat device with |z| = 1 gives the full 0.65.
    /// </summary>
    static float GetRotationZone(Vector3 currentAcceleration)
    {
        float zFactorFromDecline = 1 - Math.Abs(currentAcceleration.z);
        zFactorFromDecline *= 0.5f;
        return ROTATION_DEAD_ZONE - zFactorFromDecline;
    }

    /// <summary>
    /// With LastGoodOrientation as the previous value, a change is forced only if the current pose
    /// differs and is not a direct landscape flip.
    /// </summary>
    void SetToCurrentOrientation()
    {
        _previousOrientation = LastGoodOrientation;
        RawOrientation = GetCurrentRawOrientation();
        
        if(HasMovedThroughPortrait())
        {
            ForceOrientation(RawOrientation);
        }
    }

    /// <summary>
    /// Without a settings controller, no lock applies, not even a force lock.
    /// </summary>
    bool HasLockCondition()
    {
        if (SettingsControl != null)
        {
            return IsForceLocked || SettingsControl.LockedOrientation != LockOrientation.Free;
        }
        return false;
    }

    bool IsWithinYAxisZone(float zone)
    {
        return _filteredAcceleration.y < -zone || _filteredAcceleration.y > zone;
    }

    bool HasPrevelentYAxialAcceleration()
    {
        return Math.Abs(_filteredAcceleration.y) > Math.Abs(_filteredAcceleration.x);
    }

    /// <summary>
    /// Create a filtered acceleration vector from the current acceleration and past filtered
    /// acceleration using LPF filtering. Does not filter the Z axis.
    /// </summary>
    /// <returns>The filtered acceleration.</returns>
    /// <param name="currentAcceleration">Current acceleration from Input.acceleration</param>
    Vector3 GetFilteredAcceleration(Vector3 currentAcceleration)
    {
        // z stays 0 in the result, so only x and y are stored. For example, a previous x of 0 and
        // a new x of 1 give 0.1.
        return new Vector3
        {
            x = currentAcceleration.x * FILTERING_FACTOR + _filteredAcceleration.x * (1.0f - FILTERING_FACTOR),
            y = currentAcceleration.y * FILTERING_FACTOR + _filteredAcceleration.y * (1.0f - FILTERING_FACTOR)
        };
    }

    /// <summary>
    /// Free and unknown settings values fall back to Portrait.
    /// </summary>
    DeviceOrientation GetLockedOrientation()
    {
        if (IsForceLocked)
        {
            return LastGoodOrientation;
        }

        switch (SettingsControl.LockedOrientation)
        {
            case LockOrientation.Portrait:
                return DeviceOrientation.Portrait;
            case LockOrientation.LandscapeLeft:
                return DeviceOrientation.LandscapeLeft;
            case LockOrientation.LandscapeRight:
                return DeviceOrientation.LandscapeRight;
            default:
                return DeviceOrientation.Portrait;
        }
    }

    #region OrientationChanged Methods

    bool ShouldReportOrientationChange()
    {
        return RawOrientation != LastGoodOrientation && !ShouldLockOrientation;
    }

    /// <summary>
    /// Returns false when nothing changed or on a direct swap between the landscape sides; any move
    /// into or out of Portrait counts.
    /// </summary>
    bool HasMovedThroughPortrait()
    {
        if(_previousOrientation == DeviceOrientation.LandscapeLeft
           && RawOrientation == DeviceOrientation.LandscapeRight)
        {
            return false;
        }

        if(_previousOrientation == DeviceOrientation.LandscapeRight
           && RawOrientation == DeviceOrientation.LandscapeLeft)
        {
            return false;
        }

        if(_previousOrientation == RawOrientation)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Handlers run before the value is stored, so LastGoodOrientation still holds the old
    /// orientation inside them.
    /// </summary>
    void ReportOrientationChange()
    {
        if (OrientationChanged != null)
        {
            OrientationChanged(this, new OrientationChangedEventArgs() { CurrentOrientation = RawOrientation });
        }

        LastGoodOrientation = RawOrientation;
    }

    /// <summary>
    /// Calls to these methods are compiled only when UNITY_EDITOR is defined. A settings lock
    /// overrides the requested orientation.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    public void FireEvent(DeviceOrientation desiredOrientation)
    {
        DeviceOrientation desired = 
            SettingsControl.LockedOrientation != LockOrientation.Free ? GetLockedOrientation() : desiredOrientation;

        RawOrientation = desired;

        if(HasMovedThroughPortrait())
        {
        }
    }

    [Conditional("UNITY_EDITOR")]
    void UpdateForEditor(DeviceOrientation desiredOrientation, DeviceOrientation orientation)
    {
        _previousOrientation = RawOrientation;

        if (ShouldReportOrientationChange())
        {
        }
    }

    [Conditional("UNITY_EDITOR")]
    void ReportOrientationChangedForEditor(DeviceOrientation desiredOrientation, DeviceOrientation orientation)
    {
        if (OrientationChanged != null)
        {
            OrientationChanged(this, new OrientationChangedEventArgs() { CurrentOrientation = orientation });
        }
        else if(IsForceLocked)
        {
            ReportOrientationChange();
        }

        LastGoodOrientation = desiredOrientation;
        RawOrientation = desiredOrientation;
    }

    #endregion
}
