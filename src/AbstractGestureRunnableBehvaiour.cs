using UnityEngine;
using Gestures;
using Drive;
using Oval;
using System;

/// <summary>
/// Represents the behaviour that creates an IGestureRunnable object.
/// This acts as an abstraction for a ScriptableObject that contains data
/// for a runnable. This provides us the ability to have data files
/// to get the runnable needed to start the gesture, along with its configuration.
/// </summary>
public abstract class AbstractGestureRunnableBehvaiour : MonoBehaviour
{
	/// <summary>
	/// Builds a runnable using the messageQueue and the controller.
	/// </summary>
	/// <param name="messageQueue"></param>
	/// <param name="controller"></param>
	/// <returns></returns>
	public abstract IGestureRunnable BuildRunnable(OvalMessageQueue messageQueue, MovementController controller);

	/// <summary>
	/// Returns the type of the gesture.
	/// </summary>
	public SoundType SoundType { get; internal set; }

	/// <summary>
	/// Gets or sets the runnable.
	/// </summary>
	public IGestureRunnable GestureRunnable { get; private set; }

	/// <summary>
	/// Event that goes off when the gesture starts.
	/// </summary>
	public event EventHandler<GestureBehaviourEventArgs> GestureStarted;

	/// <summary>
	/// Event that goes off when the gesture ends.
	/// </summary>
	public event EventHandler<GestureBehaviourEventArgs> GestureEnded;

	/// <summary>
	/// Initializes the runnable system.
	/// </summary>
	/// <param name="runnable"></param>
	protected void Initialize(IGestureRunnable runnable)
	{
		GestureRunnable = runnable;
		runnable.GestureStarted += new EventHandler<GestureBehaviourEventArgs>(HandleGestureStarted);
		runnable.GestureEnded += new EventHandler<GestureBehaviourEventArgs>(HandleGestureEnded);
	}

	/// <summary>
	/// Handles the gesture ending. Just routes the event.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void HandleGestureEnded(object sender, GestureBehaviourEventArgs e)
	{
		// Forwards the runnable's event with this behaviour as the sender, keeping the original
		// event arguments.
		if (GestureEnded != null)
		{
			GestureEnded(this, e);
		}
	}

	/// <summary>
	/// Handles the gesture being started. Just routes the event.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void HandleGestureStarted(object sender, GestureBehaviourEventArgs e)
	{
		if (GestureStarted != null)
		{
			GestureStarted(this, e);
		}
	}

	/// <summary>
	/// Sends the start gesture event.
	/// </summary>
	/// <param name="e"></param>
	protected virtual void OnGestureStarted(GestureBehaviourEventArgs e)
	{
		// Copied to a local before the null check so the invoke cannot race with an unsubscribe.
		EventHandler<GestureBehaviourEventArgs> gestureStarted = GestureStarted;
		if (gestureStarted != null)
		{
			gestureStarted(this, e);
		}
	}

	/// <summary>
	/// Sends the gesture ended event.
	/// </summary>
	/// <param name="e"></param>
	protected virtual void OnGestureEnded(GestureBehaviourEventArgs e)
	{
		EventHandler<GestureBehaviourEventArgs> gestureEnded = GestureEnded;
		if (gestureEnded != null)
		{
			gestureEnded(this, e);	
		}
	}

	/// <summary>
	/// Sends the gesture started event to any listeners.
	/// </summary>
	/// <param name="e"></param>
	public void SendGestureStartedEvent(GestureBehaviourEventArgs e)
	{
		// Lets other code raise the started event on behalf of this behaviour without going
		// through a runnable.
		OnGestureStarted(e);
	}

	/// <summary>
	/// Sends the gesture ended event to any listeners.
	/// </summary>
	/// <param name="e"></param>
	public void SendGestureEndedEvent(GestureBehaviourEventArgs e)
	{
		OnGestureEnded(e);
	}

	/// <summary>
	/// Causes the runnable to break out of its current
	/// loop, most likely ending the gesture.
	/// </summary>
	public void EndRunnable()
	{
		// Uses the GestureRunnable property, which is set to the runnable passed to Initialize.
		GestureRunnable.EndGesture();
	}
}
