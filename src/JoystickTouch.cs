/*
 * Moves a joystick puck under the finger and reports the drag as joystick events. Touches from a
 * DragTouchBehaviour place the puck at the touch point, clamped inside the wheel. They raise
 * DriveStarted, PositionChanged and DriveEnded with the normalized touch position. On release, on
 * disable or on any IsPaused assignment, a spring tween returns the puck to its resting position.
 * While paused, touch input is ignored.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class JoystickTouch : MonoBehaviour {
	#region Private Editor Variables

	[SerializeField]
	private DragTouchBehaviour _dragBehaviour;

	[SerializeField]
	private Transform _puckObject;

	[SerializeField]
	private float _speedScale = 1f;

	private Vector3 _puckResting;

	[SerializeField]
	private float _wheelRadius;

	[SerializeField]
	private float _puckRadius;
	
	#endregion
	#region Member Variables
	
	private BoxCollider _collider;

	private Transform _transform;
	
	/// <summary>
	/// The latest spring tween, kept so that a new touch can stop it from pulling the puck back
	/// during a drag.
	/// </summary>
	private SpringPosition _springPosition;

	private bool isPaused;
	#endregion
	#region Properties

	public float SpeedScale {
		get {
			return _speedScale;
		}
		set {
			_speedScale = value;
		}
	}

	public bool IsPaused {
		get {
			return isPaused;
		}
		// Any assignment, even of the same value, restarts the spring back to rest.
		set {
			isPaused = value;
			ResetPuck();

		}
	}

	#endregion
	#region Events

	public event EventHandler<JoystickPositionEventArgs> PositionChanged;

	public event EventHandler<JoystickPositionEventArgs> DriveStarted;

	public event EventHandler<JoystickPositionEventArgs> DriveEnded;

	#endregion
	
	#region Unity Methods

	private void Awake()
	{	
		_collider = GetComponent<Collider>() as BoxCollider;

		_transform = transform;
	}

	private void Start()
	{
		if(_dragBehaviour != null) {
			_dragBehaviour.TouchStarted += HandleTouchStarted;
			_dragBehaviour.TouchEnded += HandleTouchEnded;
			_dragBehaviour.PositionChanged += HandlePositionChanged;
		}

		// Read once here; ResetPuck always returns the puck to this local position.
		_puckResting = _puckObject.transform.localPosition;
	}

	private void HandlePositionChanged (object sender, PositionEventArgs e) {
		if(!IsPaused) {
			PositionPuck(e.WorldTouchPosition, _transform.forward);
			if(PositionChanged != null) {
				PositionChanged(this, new JoystickPositionEventArgs {NormalizedVector = e.NormalizedTouchPosition});
			}
		}
	}

	private void HandleTouchEnded (object sender, PositionEventArgs e) {
		if(!IsPaused) {
			ResetPuck ();

			if(DriveEnded != null) {
				DriveEnded(this, new JoystickPositionEventArgs{NormalizedVector = e.NormalizedTouchPosition} );
			}
		}
	}

	private void HandleTouchStarted (object sender, PositionEventArgs e) {
		if(IsPaused == false) {
			if(_springPosition != null) {
				_springPosition.enabled = false;
			}
			PositionPuck(e.WorldTouchPosition, _transform.forward);

			if(DriveStarted != null) {
				DriveStarted(this, new JoystickPositionEventArgs{NormalizedVector = e.NormalizedTouchPosition} );
			}
		}
	}

	private void OnDisable() {
		ResetPuck();
	}

	private void OnDestroy()
	{
		if(_springPosition != null)
		{
			_springPosition.enabled = false;
		}

		// If the puck actually exists, we should reset its position.
		if(_puckObject != null)
		{
			// Centers the puck at its parent's origin in x and y, not at the captured rest
			// position, and keeps z.
			_puckObject.localPosition = new Vector3(0, 0, _puckObject.localPosition.z);
		}

		if(_dragBehaviour != null) {
			_dragBehaviour.TouchStarted -= HandleTouchStarted;
			_dragBehaviour.TouchEnded -= HandleTouchEnded;
			_dragBehaviour.PositionChanged -= HandlePositionChanged;
		}
	}

	private void PositionPuck(Vector3 point, Vector3 normal)
	{
		// Keeps the puck's current depth along the joystick's forward axis while moving it to the
		// touch point.
		float pointMagnitude = Vector3.Dot(_puckObject.position - _transform.position, normal);
		Vector3 onPlanePoint = point + (pointMagnitude * normal);

		_puckObject.position = onPlanePoint;

		
		// Squared lengths are compared so a square root is taken only when clamping is needed. For
		// example, a wheel of 100 and a puck of 30 give a limit of 70, so a local (140, 0, 0)
		// becomes (70, 0, 0).
		float maxMagnitude = (_wheelRadius - _puckRadius) * (_wheelRadius - _puckRadius);
		float magnitude = _puckObject.localPosition.sqrMagnitude;
		
		if (magnitude > maxMagnitude)
		{
			Vector3 lPos = _puckObject.localPosition / Mathf.Sqrt(magnitude);
			_puckObject.localPosition = lPos * (_wheelRadius - _puckRadius);
		}
	}

	private void ResetPuck()
	{
		// The spring strength is 10, and the returned component replaces any previous reference.
		_springPosition = SpringPosition.Begin(_puckObject.gameObject, _puckResting, 10);
	}
	#endregion
}

[Serializable]
public sealed class JoystickPositionEventArgs : EventArgs {
	public JoystickPositionEventArgs() {
	}

	public Vector3 NormalizedVector {
		get;
		set;
	}
}
