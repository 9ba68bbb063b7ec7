using System;
using UnityEngine;

/// <summary>
/// Behaviour responsible for acting when a user touches the touch area.
/// After a touch it records the movement and velocity of such a touch.
/// </summary>
[RequireComponent(typeof(UIWidget))]
[RequireComponent(typeof(BoxCollider))]
public class DragTouchBehaviour : MonoBehaviour, IDragTouchReporter
{
	#region Inspector
	[SerializeField]
	float _scale = 1;

	[SerializeField]
	[Tooltip("This value adjusts the velocity average of drag movements. A higher value weighs the value toward the average, and a lower value weighs it toward the latest sample.")]
	[Range(0, 1)]
	float _velocityAlpha = 0.7f;
	#endregion

	private Transform _transform;
	private BoxCollider _collider;
	private bool _pressed;
	private int _trackedTouch;
	private UICamera.MouseOrTouch _touch;
	private Vector2 _initialPosition;
	private Vector2 _touchDelta;
	private Vector3 _worldPlanePosition;
	private Vector2 _normalizedPosition;
	/// <summary>
	/// Shared orientation object; each touch start adds a lock and each reset removes one, so those
	/// calls must stay paired.
	/// </summary>
	private DeviceOrientationBehaviour OrientationBehaviour;
	private DeviceOrientation _currentOrientation;


	/// <summary>
	/// Variables for velocity calculations
	/// </summary>
	float _lastTime;
	float _lastVelocity;
	float _velocityAverage;
	float _velocityDistance;
	Vector2 _lastPosition;

	//SettingsController singleton
	private SettingsController _settings;

	/// <summary>
	/// Gets or sets whether or not the car is paused.
	/// </summary>
	public bool IsPaused
	{
		get;
		set;
	}

	/// <summary>
	/// Event relating to the change of position.
	/// </summary>
	public event EventHandler<PositionEventArgs> PositionChanged;
	/// <summary>
	/// Event relating to the start of a touch.
	/// </summary>
	public event EventHandler<PositionEventArgs> TouchStarted;
	/// <summary>
	/// Event relating to the end of a touch, this is when the finger is released.
	/// </summary>
	public event EventHandler<PositionEventArgs> TouchEnded;

	/// <summary>
	/// Awake sets the collider and subscribes to various events located in the system.
	/// </summary>
	private void Awake()
	{
		// BoxCollider is required on this object, so the cast is expected to succeed.
		_collider = GetComponent<Collider>() as BoxCollider;

		OrientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
		_settings = LazySingletonBehaviour<SettingsController>.Instance;
	}

	void Start()
	{
		_transform = transform;

		// The handler is created again on removal; delegate equality for the same method and
		// target makes that removal work.
		OrientationBehaviour.OrientationChanged += new EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
		_currentOrientation = OrientationBehaviour.LastGoodOrientation;
	}

	void OnDestroy()
	{
		// Removes the lock on destroy only when a touch is still held.
		if (_pressed)
		{
			OrientationBehaviour.RemoveLockCount();
		}

		OrientationBehaviour.OrientationChanged -= new EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
	}

	/// <summary>
	/// OnEnabled we set the current orientation to the last good orientation in case
	/// the device orientation behaviour belonging to this script was disabled.
	/// </summary>
	private void OnEnable()
	{
		// Orientation changes may have been missed while disabled, so it is read again here.
		_currentOrientation = OrientationBehaviour.LastGoodOrientation;
	}

	/// <summary>
	/// When the orientation is changed we set our orientation value.
	/// Essentially whenever the device is rotated we need to account for that
	/// in the touch positioning.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
	{
		_currentOrientation = e.CurrentOrientation;
	}

	/// <summary>
	/// Called in responds to NGUI's drag event. This drag occurs before
	/// onPress and onRelease for some reason so we check if we should
	/// handle the touch and call our drag method after we press.
	/// </summary>
	/// <param name="delta"></param>
	private void OnDrag(Vector2 delta)
	{
		// Only drags from the touch that started this press are tracked; other fingers are
		// ignored.
		if (ShouldHandleTouch())
		{
			Drag(Time.fixedTime);
		}
	}

	/// <summary>
	/// Update only happens so the velocity average
	/// is calocuated a final time. Drags will cause their velocity
	/// to be recorded, but there may be a final
	/// bit of time that must be recorded that occurs after the
	/// drag. (This can occur when there are many drag events early on)
	/// </summary>
	void Update()
	{
		// Velocity is averaged once per frame over the distance gathered since the last frame, and
		// only while pressed.
		if (_velocityDistance != 0 && _pressed)
		{
			// Frame time is the divisor: 0.2 units dragged over 0.016 seconds gives 12.5 units per
			// second before smoothing.
			AverageVelocity(Time.deltaTime);
			// The distance is cleared so the next frame measures only new movement.
			_velocityDistance = 0;
			SendPositionChangedEvent();
		}
	}

	/// <summary>
	/// Tracks drag related nunbers.
	/// </summary>
	/// <param name="time"></param>
	private void Drag(float time)
	{
		_worldPlanePosition = GetWorldTouchPosition();
		_normalizedPosition = GetNormalizedTouchPosition(_worldPlanePosition);

		Vector2 offsetPosition = GetScaledTouchPosition(_normalizedPosition);

		// Delta is measured from where the touch started, not from the last drag.
		Vector2 delta = new Vector2(offsetPosition.x - _initialPosition.x, offsetPosition.y - _initialPosition.y);
		// An unchanged delta adds no distance, so repeated drag events at one point do not raise
		// the velocity.
		if (IsNewDelta(delta))
		{
			_touchDelta = delta;

			_velocityDistance += (offsetPosition - _lastPosition).magnitude;
		}

		// Kept after every drag so the next step is measured from here.
		_lastPosition = offsetPosition;
	}

	/// <summary>
	/// Computes the average velocity using the distance of the drag's
	/// and the time between drag's, along with alpha.
	/// </summary>
	/// <param name="time"></param>
	private void AverageVelocity(float time)
	{
		float velocityAverage = GetVelocityAverage(time);
		// A zero result keeps the last average, so a still frame does not reset the reported
		// velocity.
		_velocityAverage = velocityAverage != 0 ? velocityAverage : _velocityAverage;
	}

	/// <summary>
	/// Gets the average.
	/// </summary>
	/// <param name="time"></param>
	private float GetVelocityAverage(float time)
	{
		float velocityAverage = _velocityDistance / time;
		_lastVelocity = velocityAverage;

		// The first sample is used as it is; later samples are mixed with the average.
		if (_velocityAverage != 0)
		{
			// With alpha 0.7, an average of 10 and a new 20 gives 0.7 * 10 + 0.3 * 20 = 13.
			velocityAverage = _velocityAlpha * _velocityAverage + (1 - _velocityAlpha) * velocityAverage;
		}
		return velocityAverage;
	}

	/// <summary>
	/// Determines if the current touch delta is different from the
	/// given delta.
	/// </summary>
	/// <param name="oldDelta"></param>
	/// <returns></returns>
	private bool IsNewDelta(Vector2 oldDelta)
	{
		return (_touchDelta.x != oldDelta.x) || (_touchDelta.y != oldDelta.y);
	}

	/// <summary>
	/// Creates and sends a position changed event.
	/// </summary>
	private void SendPositionChangedEvent()
	{
		if (PositionChanged != null)
		{
			PositionChanged(this,
				new PositionEventArgs()
				{
					Touch = _touch,
					Delta = _touchDelta,
					WorldTouchPosition = _worldPlanePosition,
					NormalizedTouchPosition = _normalizedPosition,
					Velocity = _velocityAverage
				});
		}
	}

	/// <summary>
	/// Determines the values to offset the given vector based on
	/// the current device orientation.
	/// </summary>
	/// <param name="vector"></param>
	/// <returns></returns>
	private Vector2 GetPositionForScreenRotation(Vector2 vector)
	{
		// Turns the local point so up on screen stays up in every orientation; face up, face down
		// and unknown are left unchanged.
		if (_currentOrientation == DeviceOrientation.Portrait)
		{
			return vector;
		}
		else if (_currentOrientation == DeviceOrientation.PortraitUpsideDown)
		{
			// Upside down flips both axes, so (1, 0) becomes (-1, 0).
			return new Vector2(-vector.x, -vector.y);
		}
		else if (_currentOrientation == DeviceOrientation.LandscapeLeft)
		{
			// A quarter turn: (1, 0) becomes (0, 1) and (0, 1) becomes (-1, 0).
			return new Vector2(-vector.y, vector.x);
		}
		else if (_currentOrientation == DeviceOrientation.LandscapeRight)
		{
			// The opposite quarter turn: (1, 0) becomes (0, -1).
			return new Vector2(vector.y, -vector.x);
		}

		return vector;
	}

	/// <summary>
	/// When the touch is pressed we handle it in the method,
	/// otherwise we reset the touch.
	/// </summary>
	/// <param name="pressed"></param>
	void OnPress(bool pressed)
	{
		// While paused, neither presses nor releases are handled, so a touch held over a pause is
		// not ended by its release.
		if (IsPaused)
		{
			return;
		}

		if (pressed)
		{
			// A second finger is ignored while one touch is already held.
			if (ShouldStartTouch())
			{
				StartTouch(Time.fixedTime);
			}
		}
		else
		{
			if (ShouldResetTouch())
			{
				ResetTouch();
			}
		}
	}

	private bool ShouldStartTouch()
	{
		return !_pressed;
	}

	/// <summary>
	/// Handles the logic after a touch is started.
	/// </summary>
	/// <param name="time"></param>
	private void StartTouch(float time)
	{
		// Common values are reset first so nothing from the last touch leaks into this one.
		ResetCommonValues();

		_pressed = true;
		// The touch ID is saved so later drags can be matched to this touch.
		_trackedTouch = UICamera.currentTouchID;

		_lastTime = time;

		// _touch must be set before GetWorldTouchPosition, which reads its screen position.
		_touch = UICamera.currentTouch;

		_worldPlanePosition = GetWorldTouchPosition();
		_normalizedPosition = GetNormalizedTouchPosition(_worldPlanePosition);
		_initialPosition = GetScaledTouchPosition(_normalizedPosition);
		_lastPosition = _initialPosition;
		_velocityDistance = 0;

		// Paired with the RemoveLockCount in ResetTouch.
		OrientationBehaviour.AddLockCount();

		if (TouchStarted != null)
		{
			TouchStarted(this,
				new PositionEventArgs()
				{
					Touch = _touch,
					Delta = _touchDelta,
					WorldTouchPosition = _worldPlanePosition,
					NormalizedTouchPosition = _normalizedPosition
				});
		}
	}

	/// <summary>
	/// Determines if whether or not we should handle the touch. We need to make
	/// sure the touch we are tracking is based on this one.
	/// </summary>
	/// <returns></returns>
	private bool ShouldHandleTouch()
	{
		return _pressed && _trackedTouch == UICamera.currentTouchID;
	}

	/// <summary>
	/// We should reset touch based on if it is pressed.
	/// </summary>
	/// <returns></returns>
	private bool ShouldResetTouch()
	{
		return _pressed;
	}

	/// <summary>
	/// Ends the touches if we need to.
	/// </summary>
	public void EndTouches()
	{
		ResetTouch();
	}

	/// <summary>
	/// Resets the the touch data and notifies any listeners
	/// of the touch ending.
	/// </summary>
	private void ResetTouch()
	{
		// The lock is removed only when a touch is pressed.
		if (_pressed)
		{
			OrientationBehaviour.RemoveLockCount();
		}

		// Saved before the reset so listeners still get the final delta.
		Vector2 delta = _touchDelta;

		ResetCommonValues();

		// TouchEnded fires only when a touch was really pressed, so EndTouches with no touch held
		// sends nothing.
		if (_pressed && TouchEnded != null)
		{
			TouchEnded(this,
				new PositionEventArgs()
				{
					Touch = _touch,
					Delta = delta
				});
		}

		_pressed = false;
	}

	/// <summary>
	/// Resets values common to starting and ending touch.
	/// </summary>
	private void ResetCommonValues()
	{
		// Only these values are cleared; the accumulated distance and last position are kept.
		_trackedTouch = 0;
		_initialPosition.Set(0, 0);
		_touchDelta.Set(0, 0);
		_worldPlanePosition.Set(0, 0, 0);
		_normalizedPosition.Set(0, 0);
		_lastTime = 0;
		_velocityAverage = 0;
		_lastVelocity = 0;
	}

	/// <summary>
	/// Gets the world position of the click.
	/// </summary>
	/// <returns></returns>
	private Vector3 GetWorldTouchPosition()
	{
		Vector3 planeNormal = _transform.forward;

		// Projects the screen touch onto the widget's plane so positions are in world space.
		Plane calculationPlane = new Plane(planeNormal, _transform.position);
		Ray clickPositionRay = UICamera.currentCamera.ScreenPointToRay(_touch.pos);

		float rayLength = 0;
		bool hitPlane = calculationPlane.Raycast(clickPositionRay, out rayLength);

		if (hitPlane)
		{
			Vector3 worldPosition = clickPositionRay.GetPoint(rayLength);

			return worldPosition;
		}

		// A ray parallel to the plane gives the world origin instead of a hit point.
		return Vector3.zero;
	}

	/// <summary>
	/// Gets the position of the vector scaled.
	/// Probably not necessary.
	/// </summary>
	/// <param name="position"></param>
	/// <returns></returns>
	private Vector2 GetScaledTouchPosition(Vector3 position)
	{
		// Only x and y are kept, and both are multiplied by the inspector scale.
		return new Vector2(position.x * _scale, position.y * _scale);
	}

	/// <summary>
	/// Retrieves the position between 1 and -1;
	/// </summary>
	/// <param name="point"></param>
	/// <returns></returns>
	private Vector2 GetNormalizedTouchPosition(Vector3 point)
	{
		// The point is turned for orientation before being divided by the collider half size.
		Vector3 localPoint = GetPositionForScreenRotation(_transform.InverseTransformPoint(point));

		Vector2 size = _collider.size;
		Vector2 colliderHalfSize = size * 0.5f;
		// Dividing by the half size maps the collider edges to -1 and 1; a point 2 units right of
		// centre on a 4-unit-wide collider gives x = 1. Touches outside the collider can go past
		// that range.
		return new Vector2(localPoint.x / colliderHalfSize.x, localPoint.y / colliderHalfSize.y);
	}
}
