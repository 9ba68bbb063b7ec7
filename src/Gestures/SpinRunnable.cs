/*
 * Runs a spin trick. StartGesture disables driving, sends the start-spin message and the direction
 * trick, and raises GestureStarted. While the spin runs, EvaluateModification turns each drag
 * delta into motor values and sends them unqueued. EndVelocityGesture restarts the timer with a
 * duration scaled from the release velocity, and Update ends the spin once that duration passes.
 * EndGesture re-enables driving, clears unqueued messages, sends the end-spin message and raises
 * GestureEnded.
 */
using System;
using UnityEngine;
using Drive;
using Oval;
using Tricks;

namespace Gestures
{

public class SpinRunnable : IGestureRunnable
{
	private SpinDirection _spinDirection;
	private bool _isSpinning;
	private float _fixedTime;
	private float _startTime;
	private float _spinTime;
	private SpinTrickMovementController _spinController = new SpinTrickMovementController();
	
	public MovementController MovementController { private get; set; }
	public OvalMessageQueue OvalMessageQueue { private get; set; }
	public float MaxVelocity { get; set; }
	public float MinVelocity { get; set; }
	public float MinSpinTime { get; set; }
	public float MaxSpinTime { get; set; }
	
	public event EventHandler<GestureBehaviourEventArgs> GestureStarted;
	public event EventHandler<SpinGestureEventArgs> VelocityRatioCalculated;
	public event EventHandler<GestureBehaviourEventArgs> GestureEnded;
	
	public SpinRunnable (SpinDirection direction)
	{
		_spinDirection = direction;
	}

	public void StartGesture (float velocity)
	{
		InitializeSpinning();

		StartSpinning();
	}
	
	private void StartSpinning()
	{
		_isSpinning = true;
		
		SendSpinOval();
		
		SendStartedEvent();
	}
	
	private void InitializeSpinning()
	{
		_startTime = _fixedTime;
		// MovementController is used without a null check, so it must be set before a spin starts.
		MovementController.DriveEnabled = false;		
	}
	
	private void SendSpinOval()
	{
		OvalMessageQueue.SendOval(OvalHelper.GetStartSpinString());
		// The start message goes through the queue while the direction trick is sent unqueued;
		// EndGesture clears unqueued messages before it queues the end message.
		OvalMessageQueue.SendOvalUnqueued(_spinDirection == SpinDirection.Right ? OvalHelper.GetSpinRightTrickString() : OvalHelper.GetSpinLeftTrickString());
	}	
	
	public void EvaluateModification(Vector2 delta)
	{
		if(!_isSpinning)
		{
			return;
		}
		
		if(_spinDirection == SpinDirection.Right)
		{
			_spinController.CalculateNewPwm(delta);
			OvalMessageQueue.SendOvalUnqueued(OvalHelper.GetSpinTrickString(_spinController.LastLeftPwm, _spinController.LastRightPwm));
		}
		else
		{
			_spinController.CalculateNewPwm(delta);
			OvalMessageQueue.SendOvalUnqueued(OvalHelper.GetSpinTrickString(_spinController.LastLeftPwm, _spinController.LastRightPwm));
		}
	}

	private void SendStartedEvent()
	{
		if(GestureStarted != null){
			GestureStarted(this, new GestureBehaviourEventArgs());	
		}
	}
	
	private float GetSpinTime(float velocity)
	{
		// Example: with MinVelocity 1 and MaxVelocity 5, a velocity of 3 gives a scalar of 0.5,
		// and with MinSpinTime 0.2 and MaxSpinTime 1.0 the spin lasts 0.6. Velocities outside the
		// range clamp to the end times. MaxVelocity must exceed MinVelocity for the scalar to be
		// defined.
		velocity = Mathf.Clamp(velocity, MinVelocity, MaxVelocity);
		var velocityDomain = MaxVelocity - MinVelocity;
		var velocityScalar = (velocity - MinVelocity) / velocityDomain;
		
		var spinDomain = MaxSpinTime - MinSpinTime;
		
		// The ratio is reported as a side effect of every spin-time calculation.
		SendVelocityRatio(velocityScalar);
		
		return spinDomain * velocityScalar + MinSpinTime;
	}
	
	private void SendVelocityRatio(float velocityRatio)
	{
		if(VelocityRatioCalculated != null)
		{
			VelocityRatioCalculated(this, new SpinGestureEventArgs()
			{
				VelocityRatio = velocityRatio
			});
		}
	}

	public void EndGesture ()
	{
		// The guard means a second call, or a call before any start, sends nothing and raises no
		// event.
		if(_isSpinning)
		{
			MovementController.DriveEnabled = true;
			OvalMessageQueue.ClearUnqueuedOval();
			OvalMessageQueue.SendOval(OvalHelper.GetEndSpinString());
			
			ResetSpinValues();
			
			SendEndGestureEvent();
		}
	}

	public void EndVelocityGesture (float velocity)
	{
		// The duration counts from the release, not from the start of the spin.
		_startTime = _fixedTime;
		_spinTime = GetSpinTime(velocity);
	}
	
	public void Update (float fixedTime)
	{
		RecordTime(fixedTime);
		
		// _spinTime stays zero until EndVelocityGesture sets it, so a spin with no velocity end
		// lasts until EndGesture is called.
		if(ShouldEndSpin() && _spinTime > 0)
		{			
			EndGesture();
		}
	}
	
	private float RecordTime (float fixedTime)
	{
		return _fixedTime = fixedTime;
	}
	
	private bool ShouldEndSpin()
	{
		return _isSpinning && HasSpunLongEnough();
	}
	
	private void ResetSpinValues()
	{
		_startTime = 0;
		MovementController.DriveEnabled = true;
		_isSpinning = false;
		_spinTime = 0;
	}
	
	private void SendEndGestureEvent()
	{
		if(GestureEnded != null){
			GestureEnded(this, new GestureBehaviourEventArgs());	
		}
	}

	private bool HasSpunLongEnough()
	{
		return _fixedTime - _startTime > _spinTime;
	}
}
}
