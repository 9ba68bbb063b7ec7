/*
 * Recognises a swipe in one direction or on a diagonal from touch deltas, and drives an
 * IGestureRunnable through start and end. The state goes from Idle to Evaluating on touch start.
 * It goes to Started when a position change meets the distance threshold without passing the
 * cross-axis cancel distance. On release it goes either to Swiped, when the finger lifts within
 * ReleaseTolerance and the runnable gets EndVelocityGesture, or back to Idle through EndGesture.
 * Update must run every tick so that _fixedTime is current, because the start time is taken from
 * it and compared with it on release.
 */
using UnityEngine;
using System;
namespace Gestures{
public class SwipeGesture : IGesture
{
	private IGestureRunnable
		_runnable;
	private GestureState 
		_state;
	/// <summary>
	/// _startTime is _fixedTime as it was when the swipe started, and _velocity is the event
	/// velocity captured at that moment; both are cleared on every touch end.
	/// </summary>
	private float
		_startTime,
		_fixedTime,
		_velocity;
	private bool
		gestureEnabled;

	public event EventHandler<GestureEventArgs> GestureStarted;
	public event EventHandler<GestureEventArgs> VelocityGestureEnded;
	public event EventHandler<GestureEventArgs> GestureEnded;

	public SwipeGesture (IGestureRunnable runnable)
	{
		_runnable = runnable;
		_state = GestureState.Idle;
		GestureEnabled = true;
	}



	// MARK: - Public

	public bool GestureEnabled {
		get {
			return gestureEnabled;
		}
		set {
			gestureEnabled = value;
		}
	}

	public bool IsFinalGesture { get; set; }

	public float YDistance { private get; set; }
	public float XDistance { private get; set; }
	public float XCancelDistance { private get; set; }
	public float YCancelDistance { private get; set; }


	public float ReleaseTolerance { private get; set; }
	
	
	public void EvaluateTouchStarted (PositionEventArgs e)
	{
		_state = GestureState.Evaluating;
	}

	/*
	 * If the distance hasn't been met yet, then check on every postion change and see if it can start.
	 */
	public void EvaluatePositionChanged (PositionEventArgs e)
	{
		// Only the Evaluating state passes, so later moves do nothing once the swipe has started.
		// For example, with XDistance 0.5 and YCancelDistance 0.2, a delta of (0.6, 0.1) starts
		// the swipe, while (0.6, 0.3) does not and leaves the state at Evaluating for the next
		// move.
		if (ShouldEvaluate(e.Delta) && !ShouldCancel(e.Delta)) {
			_state = GestureState.Started;
			// The start time comes from the last Update call, not from the event.
			_startTime = _fixedTime;
			_velocity = e.Velocity;
			_runnable.StartGesture(_velocity);
			if (GestureStarted != null) {
				GestureStarted(this, new GestureEventArgs(){Gesture = this});
			}
		}
	}
	
	/// <summary>
	/// The axis is chosen by which thresholds are non-zero. If both are zero, the code falls
	/// through to HasYDistance with 0, so any delta.y &gt;= 0 passes.
	/// </summary>
	private bool HasEnoughDelta(Vector2 delta)
	{
		if (IsDiagonal()) {
			return HasDiagonalDistance(delta);
		}
		if (IsHorizontal()) {
			return HasXDistance(delta);
		}
		return HasYDistance(delta);
	}
	
	private bool ShouldEvaluate (Vector2 delta)
	{
		return _state == GestureState.Evaluating && HasEnoughDelta(delta) && GestureEnabled;
	}	

	/// <summary>
	/// A diagonal swipe never cancels. A horizontal swipe cancels on vertical drift strictly
	/// greater than the absolute YCancelDistance, and any other swipe cancels on horizontal drift
	/// greater than the absolute XCancelDistance.
	/// </summary>
	private bool ShouldCancel(Vector2 delta)
	{
		float
			absXDeltaDistance = System.Math.Abs(delta.x),
			absYDeltaDistance = System.Math.Abs (delta.y);
		if (IsDiagonal()) {
			return false;
		} else if (IsHorizontal()) {
			return absYDeltaDistance > System.Math.Abs(YCancelDistance);
		}
		return absXDeltaDistance > System.Math.Abs(XCancelDistance);
	}

	private bool IsDiagonal()
	{
		return IsVertical() && IsHorizontal();
	}

	private bool HasDiagonalDistance(Vector2 delta)
	{
		return HasYDistance(delta) && HasXDistance(delta);
	}

	private bool IsHorizontal()
	{
		return XDistance != 0f;
	}	

	private bool IsVertical()
	{
		return YDistance != 0f;
	}

	/// <summary>
	/// The sign sets the direction: YDistance -0.3 needs delta.y &lt;= -0.3, and 0.3 needs delta.y
	/// &gt;= 0.3.
	/// </summary>
	private bool HasYDistance(Vector2 delta)
	{
		if (YDistance < 0) {
			return delta.y <= YDistance;
		}
		return delta.y >= YDistance;	
	}
	
	private bool HasXDistance(Vector2 delta)
	{
		if (XDistance < 0) {
			return delta.x <= XDistance;
		}
		return delta.x >= XDistance;
	}
	
	public void EvaluateTouchEnded (PositionEventArgs positionEventArgs)
	{
		// For example, with a start at 1.00, a release at 1.05 and a tolerance of 0.1, the gap of
		// 0.05 is below 0.1, so the swipe ends with velocity; a release at 1.20 goes to EndGesture
		// instead.
		if (ShouldEndWithVelocity()) {
			_runnable.EndVelocityGesture(_velocity);
			if (VelocityGestureEnded != null) {
				VelocityGestureEnded(this, new GestureEventArgs(){Gesture = this});
			}
			// Swiped remains until EndGesture is called or EvaluateTouchStarted resets the state
			// to Evaluating.
			_state = GestureState.Swiped;
		} else {
			EndGesture();
			// The state is set to Idle even when EndGesture did nothing, for example after a touch
			// that never started a swipe.
			_state = GestureState.Idle;
		}
		_startTime = 0f;
		_velocity = 0f;
	}

	private bool ShouldEndWithVelocity()
	{
		return (_fixedTime - _startTime) < ReleaseTolerance && _state == GestureState.Started && GestureEnabled;
	}

	private bool ShouldEnd()
	{
		// Accepting Swiped lets a swipe that ended with velocity still be finished later through
		// EndGesture.
		return (_state == GestureState.Started || _state == GestureState.Swiped) && GestureEnabled;
	}
	
	public void EndGesture()
	{
		if (ShouldEnd()) {
			_runnable.EndGesture();
			if (GestureEnded != null) {
				GestureEnded(this, new GestureEventArgs(){Gesture = this});
			}
			_startTime = 0f;
			_velocity = 0;
			_state = GestureState.Idle;
		}
	}

	/// <summary>
	/// Forwards the tick time to the runnable after storing it for the release-timing check.
	/// </summary>
	public void Update (float fixedTime)
	{
		_fixedTime = fixedTime;
		_runnable.Update(fixedTime);
	}
	


}

}
