/*
 * When run, starts aiming on the movement controller. Run only works after the connection has
 * raised Initialized and passed a controller; before that it does nothing. The controller is
 * cached from that event and replaced if Initialized is raised again. The handler is attached in
 * Awake and detached in OnDestroy.
 */
using UnityEngine;
using Drive;
using Connection;

namespace Behaviours
{
    public class StartAimRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private ConnectionControlBehaviour _connection;
        private MovementController _movementController;

        private void Awake()
        {
            this._connection.Initialized += HandleMovementControllerAvailable;
        }

        private void OnDestroy()
        {
            // This skips unsubscribing when the connection object has already been destroyed.
            if (this._connection != null)
            {
                this._connection.Initialized -= HandleMovementControllerAvailable;
            }
        }

        private void HandleMovementControllerAvailable(object sender, ConnectionInitializedEventArgs e)
        {
            this._movementController = e.MovementController;
        }

        public override void Run ()
        {
            if (this._movementController != null)
            {
                this._movementController.StartAim();
            }
        }
    }
}
