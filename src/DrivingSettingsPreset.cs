using System;

/// <summary>
/// Driving settings preset enum.
/// </summary>
[Serializable]
public enum DrivingSettingsPreset
{
    /// <summary>
    /// Hard acceleration, hard braking, low rotation (for hard surface)
    /// </summary>
    HardRoom,

    /// <summary>
    /// Hard acceleration, hard braking, high rotation (for open surface)
    /// </summary>
    HardOpen,

    /// <summary>
    /// Soft acceleration, soft braking, low rotation (for hard surface)
    /// </summary>
    SoftRoom,

    /// <summary>
    /// Soft acceleration, soft braking, high rotation (for open surface)
    /// </summary>
    SoftOpen,

    /// <summary>
    /// Custom driving setting
    /// </summary>
    Custom
}
