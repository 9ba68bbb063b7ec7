/*
 * Builds a GrabRunnable from the given message queue and movement controller and passes it the
 * serialized minimum grab time. It relays the runnable's start and end events to the base class
 * handlers. Start sets the inherited SoundType.
 */
using UnityEngine;
using Gestures;
using Drive;
using Oval;
using Tricks;

public class GrabRunnableBehaviour : AbstractGestureRunnableBehvaiour
{
	private GrabRunnable _runnable;
	/// <summary>
	/// Measured on the clock passed to the runnable's Update; a release before this much time has
	/// passed is finished later.
	/// </summary>
	[SerializeField] private float _minGrabTime = 0.5f;

	private void Start()
	{
		SoundType = SoundType.Grab;
	}
	
	public override IGestureRunnable BuildRunnable(OvalMessageQueue messageQueue, MovementController controller)
	{		
		_runnable = new GrabRunnable()
		{	
			OvalMessageQueue = messageQueue,
			MovementController = controller,
			MinGrabTime = _minGrabTime
		};
				
		_runnable.GestureStarted += HandleGestureStarted;
		_runnable.GestureEnded += HandleGestureEnded;

		return _runnable;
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
