/*
 * Captures the movement controller when the connection reports Initialized; Run then applies the
 * configured heading offset in degrees, and a Run before that does nothing.
 */
using Connection;
using UnityEngine;

public class OffsetHeadingRunnableBehaviour : AbstractRunnableBehaviour {

	[SerializeField]
	private ConnectionControlBehaviour _connectionControl;

	/// <summary>
	/// Passed unchanged to SetHeadingOffset.
	/// </summary>
	[SerializeField]
	private int _headingOffsetDegrees;

	private Drive.MovementController _movementControl;

	void Awake () {
		if (_connectionControl != null) {
			_connectionControl.Initialized += HandleMovementControllerAvailable;
		}
	}

	void HandleMovementControllerAvailable (object sender, ConnectionInitializedEventArgs e) {
		_movementControl = e.MovementController;
	}

	public override void Run () {
		if (_movementControl != null) {
			_movementControl.SetHeadingOffset (_headingOffsetDegrees);
		}
	}
}
