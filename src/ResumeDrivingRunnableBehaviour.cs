/*
 * When run, re-enables driving on the movement controller received from the connection's
 * Initialized event. Until that event arrives, or if no connection is assigned, Run does nothing.
 * It only sets DriveEnabled and sends no movement command.
 */
using UnityEngine;
using Drive;

public class ResumeDrivingRunnableBehaviour : AbstractRunnableBehaviour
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
            this._movementController.DriveEnabled = true;
        }
    }
}
