/*
 * Implements the driveable interface by only logging each roll, heading and stop call, so drive
 * output can be inspected in the log without a robot.
 */
using UnityEngine;
using SpheroUnityPlugin;

public class LoggingDriveableBehaviour : MonoBehaviour, IDriveable
{
    /// <summary>
    /// When false, every method does nothing.
    /// </summary>
    [SerializeField] private bool _logDriving = true;

    #region IDriveable

    public void Roll(int heading, float speed)
    {
        if(_logDriving)
        {
            DebugLogManager.Log("LoggingDriveable+Roll: heading: " + heading + " speed: " + speed);
        }
    }

    /// <summary>
    /// Same as the two-argument Roll, with the mode byte added to the log line.
    /// </summary>
    public void Roll(int heading, float speed, byte mode)
    {
        if(_logDriving)
        {
            DebugLogManager.Log("LoggingDriveable+Roll: heading: " + heading + " speed: " + speed + " mode: " + mode);
        }
    }

    public void SetHeading(int heading)
    {
        if(_logDriving)
        {
            DebugLogManager.Log("LoggingDriveable+SetHeading:" + heading);
        }
    }

    public void Stop()
    {
        if(_logDriving)
        {
            DebugLogManager.Log("LoggingDriveable+Stop");
        }
    }

    #endregion

}
