/*
 * Runs a grab trick that has a minimum duration. Starting sends a start-grab message and raises
 * GestureStarted. Ending sends the end message and raises GestureEnded, but only once MinGrabTime
 * has passed. An end that comes too early is remembered and finished by a later Update, so Update
 * must keep ticking for an early release to complete.
 */
using System;
using Oval;
using Drive;
using UnityEngine;

namespace Gestures
{

public class GrabRunnable : IGestureRunnable
{
	private float _fixedTime;
	private float _startTime;
	private bool _isGrabbing;
	private bool _releasedEarly;

	public OvalMessageQueue OvalMessageQueue { private get; set; }
	public MovementController MovementController { get; set; }
	public float MinGrabTime { private get; set; }
	
	public event EventHandler<GestureBehaviourEventArgs> GestureStarted;
	public event EventHandler<GestureBehaviourEventArgs> GestureEnded;

	public GrabRunnable ()
	{
	}
	
	#region IGestureRunnable implementation
	public void StartGesture (float velocity)
	{
		// The start time is the clock from the last Update, not from the moment of this call.
		_startTime = _fixedTime;
		_isGrabbing = true;
		_releasedEarly = false;
		
		if(OvalMessageQueue != null){
			OvalMessageQueue.SendOval(OvalHelper.GetStartGrabTrickString());	
		}
		
		if(GestureStarted != null){
			GestureStarted(this, new GestureBehaviourEventArgs());	
		}
	}
	
	public void EndVelocityGesture (float velocity)
	{
	}
	
	public void EndGesture ()
	{
		if(HasGrabbedLongEnough())
		{
			if(OvalMessageQueue != null){
				OvalMessageQueue.SendOval(OvalHelper.GetEndGrabTrickString());		
			}

			SendEndGestureEvent();
			
			ResetGrabValues();
		}
		else
		{
			// Example with MinGrabTime 0.5: started at 10.0 and ended at 10.2, the grab is
			// finished by the first Update after 10.5.
			_releasedEarly = true;
		}
	}
	
	public void Update (float fixedTime)
	{
		RecordTime(fixedTime);
		
		if(_releasedEarly && ShouldEndGrab())
		{
			ResetGrabValues();
		
			if(OvalMessageQueue != null){
				OvalMessageQueue.SendOval(OvalHelper.GetEndGrabTrickString());		
			}
			
			SendEndGestureEvent();
			
			ResetGrabValues();
		}
	}
	#endregion
	
	private void SendEndGestureEvent ()
	{
		if(GestureEnded != null){
			GestureEnded(this, new GestureBehaviourEventArgs());	
		}
	}
	
	private bool ShouldEndGrab()
	{
		return _isGrabbing && HasGrabbedLongEnough();
	}
	
	private bool HasGrabbedLongEnough()
	{
		// The comparison is strict, so an elapsed time of exactly MinGrabTime is still too short.
		return _fixedTime - _startTime > MinGrabTime;
	}
	
	private void ResetGrabValues()
	{
		_startTime = 0;
		// MovementController must be set, because it is used here without a null check.
		MovementController.DriveEnabled = true;
		_isGrabbing = false;
	}

	private float RecordTime(float fixedTime)
	{
		return _fixedTime = fixedTime;
	}
}
}
