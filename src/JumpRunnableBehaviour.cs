/*
 * Builds a JumpRunnable, relays its start and end events to the base class handlers and gives it
 * the movement controller; the message queue is not passed on. Start sets the inherited SoundType.
 */
using UnityEngine;
using Drive;
using Oval;
using Gestures;

public class JumpRunnableBehaviour : AbstractGestureRunnableBehvaiour
{
	void Start ()
	{
		SoundType = SoundType.Jump;
	}

	public override IGestureRunnable BuildRunnable (OvalMessageQueue messenger, MovementController controller)
	{		
		var runnable = new JumpRunnable();
		
		runnable.GestureStarted += HandleGestureStarted;
		runnable.GestureEnded += HandleGestureEnded;		
		runnable.MovementController = controller;
		
		return runnable;
	}
	
	private void HandleGestureEnded (object sender, GestureBehaviourEventArgs e)
	{
		OnGestureEnded(e);
	}

	private void HandleGestureStarted (object sender, GestureBehaviourEventArgs e)
	{
		OnGestureStarted(e);
	}
}
