using Connection;
using UnityEngine;

namespace Behaviours {
	
	/// <summary>
	/// Ends aiming on the movement controller taken from the connection's Initialized event.
	/// </summary>
	public class EndAimRunnableBehaviour : AbstractRunnableBehaviour {

		[SerializeField]
		private ConnectionControlBehaviour _connection;

		private Drive.MovementController _movementController;

		void Awake () {
			_connection.Initialized += HandleMovementControllerAvailable;
		}

		void OnDestroy () {
			if (_connection != null) {
				_connection.Initialized -= HandleMovementControllerAvailable;
			}
		}

		void HandleMovementControllerAvailable (object sender, ConnectionInitializedEventArgs e) {
			_movementController = e.MovementController;
		}

		/// <summary>
		/// Called from the step control to manually tell the connection to to end calibration.
		/// This is a work around for some edge cases where the user didn't finish calibration
		/// but is still connected.
		/// </summary>

		public override void Run () {
			// Does nothing until the connection has been initialized at least once.
			if (_movementController != null) {
				_movementController.EndAim ();
			}
		}
	}
}
