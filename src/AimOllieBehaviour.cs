/*
 * Turns a drag gesture into aiming commands for a robot's movement controller. The start,
 * horizontal movement and end of a drag become StartAim, Aim and EndAim, and AimStarted and
 * AimEnded are raised on each start and end. The controller arrives later through the connection's
 * Initialized event. Until then the robot calls are skipped, but the events are still raised.
 */
using System;
using Connection;
using UnityEngine;

public class AimOllieBehaviour : MonoBehaviour {
	#region Fields

	[SerializeField]
	private DragTouchBehaviour _dragTouchBehaviour;
	[SerializeField]
	private ConnectionControlBehaviour _connectionControl;

	#endregion

	#region Properties

	/// <summary>
	/// Null until the connection reports that it is initialized; every handler checks it before
	/// use.
	/// </summary>
	public Drive.MovementController MovementControl { get; set; }

	#endregion

	#region Events

	public event EventHandler<AimEventArgs> AimStarted;

	public event EventHandler<AimEventArgs> AimEnded;

	#endregion

	#region Private Methods

	private void Awake() {
		// Subscribed in Awake without a null check, so the connection reference must be assigned
		// in the inspector.
		_connectionControl.Initialized += HandleMovementControllerAvailable;
	}

	private void HandleMovementControllerAvailable(object sender, ConnectionInitializedEventArgs e) {
		MovementControl = e.MovementController;
	}

	private void Start() {
		if(_dragTouchBehaviour != null) {
			_dragTouchBehaviour.PositionChanged += HandlePositionChanged;
			_dragTouchBehaviour.TouchStarted += HandleTouchStarted;
			_dragTouchBehaviour.TouchEnded += HandleTouchEnded;
		}
	}

	private void HandleTouchEnded (object sender, PositionEventArgs e) {
		if(MovementControl != null) {
			MovementControl.EndAim();
		}
		if(AimEnded != null) {
			AimEnded(this, new AimEventArgs());
		}
	}

	private void HandleTouchStarted (object sender, PositionEventArgs e) {
		if(MovementControl != null) {
			MovementControl.StartAim();
		}
		if (AimStarted != null) {
			AimStarted(this, new AimEventArgs());
		}
	}

	private void OnDestroy() {
		if(_dragTouchBehaviour != null) {
			_dragTouchBehaviour.PositionChanged -= HandlePositionChanged;
			_dragTouchBehaviour.TouchStarted -= HandleTouchStarted;
			_dragTouchBehaviour.TouchEnded -= HandleTouchEnded;
		}

		if(_connectionControl != null) {
			_connectionControl.Initialized -= HandleMovementControllerAvailable;
		}
	}

	private void HandlePositionChanged(object sender, PositionEventArgs e) {
		if(MovementControl != null) {
			// Only the horizontal drag delta steers the aim; vertical movement is ignored.
			MovementControl.Aim(e.Delta.x);
		}
	}

	#endregion
}

[Serializable]
public sealed class AimEventArgs : EventArgs {

}
