/*
 * When run, clears DriveEnabled and then stops the movement controller received from the
 * connection's Initialized event. Until that event has arrived, or if no connection is assigned,
 * Run does nothing.
 */
using UnityEngine;
using Drive;

public class StopDrivingRunnableBehaviour : AbstractRunnableBehaviour
{
    [SerializeField]
    private ConnectionControlBehaviour _connectionControl;
    private MovementController _movementController;

    private void Awake()
    {
        if (this._connectionControl != null)
        {
            this._connectionControl.Initialized += HandleMovementControllerAvailable;
        }
    }

    private void HandleMovementControllerAvailable(object sender, Connection.ConnectionInitializedEventArgs e)
    {
        this._movementController = e.MovementController;
    }

    public override void Run()
    {
        if (this._movementController != null)
        {
            // Driving is disabled before Stop is called, so the controller is stopped while no
            // longer enabled for driving.
            this._movementController.DriveEnabled = false;
            this._movementController.Stop();
        }
    }
}
