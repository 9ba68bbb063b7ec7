/*
 * Builds an InvertRunnable on each call. It relays the runnable's start and end events to the base
 * class handlers and gives it the message queue, the movement controller and the assigned
 * behaviour's trick controller. Start sets the inherited SoundType.
 */
using Drive;
using Gestures;
using Oval;
using Tricks;
using UnityEngine;

public class InvertRunnableBehaviour : AbstractGestureRunnableBehvaiour
{
	/// <summary>
	/// This must be assigned, because BuildRunnable reads TrickControl from it without a null
	/// check.
	/// </summary>
	[SerializeField] private TrickControlBehaviour _trickControlBehaviour;

	private void Start()
	{
		SoundType = SoundType.UpsideDown;
	}

	public override IGestureRunnable BuildRunnable(OvalMessageQueue messenger, MovementController controller)
	{
		var runnable = new InvertRunnable();
		
		runnable.GestureStarted += HandleGestureStarted;
		runnable.GestureEnded += HandleGestureEnded;		
		runnable.MovementController = controller;
		runnable.OvalMessageQueue = messenger;
		runnable.TrickController = _trickControlBehaviour.TrickControl;
		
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
