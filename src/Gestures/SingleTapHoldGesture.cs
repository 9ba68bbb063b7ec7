/*
 * Detects a single touch held still for longer than TapHoldDelay, and runs its runnable while the
 * touch is held. A touch moves the state from Idle to Evaluating. Update starts the gesture once
 * the delay passes with one counted touch and no large movement. Lifting the finger in the Started
 * state ends it. All timing uses the last clock value passed to Update.
 */
using System;
using UnityEngine;
using Gestures;

namespace Gestures
{

public class SingleTapHoldGesture : IGesture
{
	private readonly IGestureRunnable _runnable;
	private GestureState _state;
	private int _touchCount;
	private float _fixedTime;
	private float _currentTime;
	private bool _tooMuchDelta;
	
	public event EventHandler<GestureEventArgs> GestureStarted;
	public event EventHandler<GestureEventArgs> VelocityGestureEnded;
	public event EventHandler<GestureEventArgs> GestureEnded;
	
	public bool GestureEnabled { get; set; }
	public bool IsFinalGesture { get; set; }
	public float TapHoldDelay { private get; set; }
	public float TapIntervalTolerance { private get; set; }

	public SingleTapHoldGesture (IGestureRunnable runnable)
	{
		_runnable = runnable;
		_state = GestureState.Idle;
		
		GestureEnabled = true;
	}
	
	public void EvaluateTouchStarted (PositionEventArgs e)
	{
		// Only the first touch is counted, and none while a hold is already running.
		if(_touchCount < 1 && _state != GestureState.Started)
		{
			_currentTime = _fixedTime;
			_touchCount++;
			
			_state = GestureState.Evaluating;
		}
	}

	public void EvaluatePositionChanged (PositionEventArgs e)
	{
		// Any single move with a delta magnitude above 0.1 blocks the start until the touch ends.
		if(e.Delta.magnitude > 0.1f)
		{
			_tooMuchDelta = true;
		}
	}

	public void EvaluateTouchEnded (PositionEventArgs positionEventArgs)
	{			
		if(ShouldEnd()){
			EndGesture();	
		}
		
		// Releasing before the delay clears the count, so the later start check finds zero touches
		// and does not start.
		_touchCount = 0;
		_tooMuchDelta = false;
	}
	
	private bool ShouldEnd()
	{
		return _state == GestureState.Started;
	}

	public void Update (float fixedTime)
	{
		_fixedTime = fixedTime;
		// Ticked like the other gestures' runnables, so a timed one (a grab's minimum) can end.
		_runnable.Update(fixedTime);
		
		// Example with TapHoldDelay 0.1 and TapIntervalTolerance 0.3: a still touch at 5.0 starts
		// at the first Update after 5.1. A moved touch never starts, and its count is dropped
		// after 5.3.
		if(ShouldStart())
		{
			if(_touchCount == 1 && GestureEnabled)
			{
				Start();
			}
		}
		else if(ShouldDecrementTouches())
		{
			_touchCount--;
			_touchCount = _touchCount < 0 ? 0 : _touchCount;
		}
	}
	
	private void Start()
	{
		_runnable.StartGesture(0);
		
		if(GestureStarted != null){
			GestureStarted(this, new GestureEventArgs(){ Gesture = this });	
		}

		_state = GestureState.Started;
		_touchCount = 0;
		_tooMuchDelta = false;
	}
	
	private bool ShouldDecrementTouches()
	{
		return IsWithinTapIntervalTolerance() && _state == GestureState.Evaluating;
	}
	
	private bool IsWithinTapIntervalTolerance()
	{
		return _fixedTime - _currentTime > TapIntervalTolerance;
	}
	
	private bool ShouldStart ()
	{
		return _state == GestureState.Evaluating && IsWithinTapHoldDelay() && !_tooMuchDelta;
	}
	
	private bool IsWithinTapHoldDelay ()
	{
		return _fixedTime - _currentTime  > TapHoldDelay;
	}

	public void EndGesture ()
	{
		if(ShouldEnd())
		{
			_touchCount = 0;
			_tooMuchDelta = false;
			// Both clocks are zeroed; Update restores _fixedTime on its next call, and the next
			// touch takes its start time from that.
			_fixedTime = 0;
			_currentTime = 0;
			
			_runnable.EndGesture();
			
			if(GestureEnded != null)
			{
				GestureEnded(this, new GestureEventArgs(){ Gesture = this });
			}
			
			_state = GestureState.Idle;
			_tooMuchDelta = false;
		}
	}
	
}


}
