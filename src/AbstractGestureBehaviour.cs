using UnityEngine;
using Oval;
using Gestures;
using Drive;
using System;

/// <summary>
/// Abstract class representing a behaviour to handle configuring an
/// gesture / runnable system.
/// </summary>
public abstract class AbstractGestureBehaviour : MonoBehaviour
{
	#region Inspector

	/// <summary>
	/// Shared runnable source; gestures that share one behaviour here share the same runnable
	/// events.
	/// </summary>
	[SerializeField]
	protected AbstractGestureRunnableBehvaiour _runnableBehaviour;

	[SerializeField]
	protected bool _isFinalGesture;

	#endregion

	/// <summary>
	/// Gets the associated runnable behaviour with this gesture behaviour.
	/// In the case of elements like angle grab and wheel grab, which support multiple
	/// gestures, the other behaviours should reference one of the instances of the behaviour.
	/// (in this case the one that the angle grab behaviour uses.
	/// </summary>
	public AbstractGestureRunnableBehvaiour RunnableBehaviour
	{
		get
		{
			return _runnableBehaviour;
		}
	}

	/// <summary>
	/// Event that goes off when the gesture is started.
	/// Note that some gestures like velocity will fire Start
	/// and then End soon afterwards once the gesture has been
	/// determined.
	/// </summary>
	public event EventHandler<GestureBehaviourEventArgs> GestureStarted;
	/// <summary>
	/// Event that goes off when the gesture ends.
	/// </summary>
	public event EventHandler<GestureBehaviourEventArgs> GestureEnded;

	
	/// <summary>
	/// Subclasses should create the gesture they
	/// refer to and return it in this method.
	/// </summary>
	/// <param name="runnable"></param>
	/// <returns></returns>
	protected abstract IGesture GetConfiguredGesture(IGestureRunnable runnable);

	/// <summary>
	/// Gets or sets whether or not the gesture is enabled.
	/// If the gesture is not enabled it will not "run".
	/// </summary>
	public bool GestureEnabled { get; set; }

	/// <summary>
	/// Gets the gesture associated with this behaviour.
	/// </summary>
	public IGesture Gesture { get; private set; }

	/// <summary>
	/// Handles the beginning of the gesture.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected virtual void OnGestureStarted(object sender, GestureEventArgs e)
	{
		// Copied to a local so a listener removed during the check cannot leave the handler null
		// at the call.
		EventHandler<GestureBehaviourEventArgs> gestureStarted = GestureStarted;
		if (gestureStarted != null)
		{
			gestureStarted(this, new GestureBehaviourEventArgs() { TrackedGesture = this, GestureRunnableBehaviour  = _runnableBehaviour});
		}
	}

	/// <summary>
	/// Handles the gesture being complete.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected virtual void OnGestureEnded(object sender, GestureEventArgs e)
	{
		EventHandler<GestureBehaviourEventArgs> gestureEnded = GestureEnded;
		if (gestureEnded != null)
		{
			gestureEnded(this, new GestureBehaviourEventArgs() { TrackedGesture = this, GestureRunnableBehaviour = _runnableBehaviour });
		}
	}

	/// <summary>
	/// Builds the gesture with the _runnableBehaviour object. This
	/// is a method of abstraction for one way to build the runnable.
	/// The movement controller and oval message queue are dependendent
	/// upon the runnable.
	/// </summary>
	/// <param name="messenger"></param>
	/// <param name="controller"></param>
	/// <returns></returns>
	public IGesture BuildGesture(OvalMessageQueue messenger, MovementController controller)
	{
		// The runnable is built first because the gesture is created around it and drives it.
		IGestureRunnable runnable = _runnableBehaviour.BuildRunnable(messenger, controller);

		IGesture gesture = GetConfiguredGesture(runnable);
		// Copies the inspector flag onto the freshly built gesture.
		gesture.IsFinalGesture = _isFinalGesture;

		// Each call to BuildGesture adds another set of handlers, so calling it twice raises these
		// events twice.
		gesture.GestureStarted += new EventHandler<GestureEventArgs>(OnGestureStarted);
		gesture.GestureEnded += new EventHandler<GestureEventArgs>(OnGestureEnded);
		// A velocity-only end is reported to listeners the same way as a normal gesture end.
		gesture.VelocityGestureEnded += new EventHandler<GestureEventArgs>(OnGestureEnded);

		return gesture;
	}
}
