/*
 * Cleans up aiming when the robot disconnects. It ends aim on the movement controller, clears the
 * unqueued Oval command and stops drag calibration. The controller and queue come from the
 * connection's Initialized event and stay null until it fires, so an earlier disconnect only stops
 * calibration. A disconnect following a sleep notification skips EndAim once and clears the sleep
 * flag.
 */
using UnityEngine;
using Drive;
using Oval;
using Connection;
using Behaviours;

public class StopAimingOnDisconnectBehaviour : MonoBehaviour
{
    #region Private

    [SerializeField] ConnectionStateMonitorBehaviour _connectionMonitor;
    [SerializeField] ConnectionControlBehaviour _connectionControl;
    [SerializeField] DragCalibrateBehaviour _dragCalibrate;

    private MovementController _movementController;
    private OvalMessageQueue _ovalQueue;
    /// <summary>
    /// Set by RobotDidSleep and cleared by the next disconnect, but only when a controller is
    /// known.
    /// </summary>
    private bool _goingToSleep;
    #endregion

    #region Monobehaviour

    private void Awake()
    {
        _connectionMonitor.RobotDisconnected += HandleRobotDisconnected;
        _connectionControl.Initialized += HandleInitialized;
        _connectionMonitor.RobotDidSleep += HandleRobotDidSleep;
    }

    private void OnDestroy()
    {
        if (_connectionControl != null)
        {
            _connectionControl.Initialized -= HandleInitialized;
        }

        if (_connectionMonitor != null)
        {
            _connectionMonitor.RobotDisconnected -= HandleRobotDisconnected;
            _connectionMonitor.RobotDidSleep -= HandleRobotDidSleep;
        }
    }

    #endregion

    #region Callbacks

    void HandleRobotDidSleep(object sender, RobotConnectionEventArgs e)
    {
        _goingToSleep = true;
    }

    void HandleInitialized (object sender, ConnectionInitializedEventArgs e)
    {
        _movementController = e.MovementController;
        _ovalQueue = e.MessageQueue;
    }

    void HandleRobotDisconnected(object sender, RobotConnectionEventArgs e)
    {
        if(_movementController != null)
        {
            if(_goingToSleep == false)
            {
                _movementController.EndAim();
            }
            else
            {
                _goingToSleep = false;
            }
        }

        if(_ovalQueue != null)
        {
            _ovalQueue.ClearUnqueuedOval();
        } 

        // Runs on every disconnect, whether or not a controller or queue was received.
        _dragCalibrate.StopCalibration();
    }

    #endregion
}
