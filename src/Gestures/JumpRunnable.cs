/*
 * Only raises GestureStarted and GestureEnded when its gesture starts and ends. It sends no
 * message and does not touch the movement controller, so any reaction is left to the listeners of
 * those events.
 */
using System;
using Oval;
using Drive;

namespace Gestures
{

public class JumpRunnable : IGestureRunnable
{
	public OvalMessageQueue OvalMessageQueue { private get; set; }
	public MovementController MovementController { get; set; }
	
	public event EventHandler<GestureBehaviourEventArgs> GestureStarted;
	public event EventHandler<GestureBehaviourEventArgs> GestureEnded;

	public JumpRunnable() {}

	public void StartGesture (float velocity)
	{
		if(GestureStarted != null){
			GestureStarted(this, new GestureBehaviourEventArgs());
		}
	}
	
	public void EndVelocityGesture (float velocity)
	{
	}

	public void EndGesture ()
	{
		if(GestureEnded != null){
			GestureEnded(this, new GestureBehaviourEventArgs());
		}
	}

	public void Update (float fixedTime)
	{
	}
}
}
