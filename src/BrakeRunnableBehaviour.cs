using Gestures;
using UnityEngine;
using Drive;
using Oval;
using System;

/// <summary>
/// ScriptableObject that creates IGestureRunnable, this particularly creates
/// a BrakeRunnable with the given velocity thresholds.
/// </summary>
public class BrakeRunnableBehaviour : AbstractGestureRunnableBehvaiour
{
	/// <summary>
	/// Holds the most recently built runnable; each build replaces it.
	/// </summary>
	BrakeRunnable _runnable;

	/// <summary>
	/// Builds the BrakeRunnable with the given parameters.
	/// </summary>
	/// <param name="messenger"></param>
	/// <param name="controller"></param>
	/// <returns></returns>
	public override IGestureRunnable BuildRunnable(OvalMessageQueue messenger, MovementController controller)
	{
		// The thresholds are not set here, so both stay at their default of zero.
		_runnable = new BrakeRunnable() { OvalMessageQueue = messenger, MovementController = controller};

		// Forwards the runnable's events through the inherited methods so listeners of this
		// behaviour receive them.
		_runnable.GestureStarted += new EventHandler<GestureBehaviourEventArgs>(HandleGestureStarted);
		_runnable.GestureEnded += new EventHandler<GestureBehaviourEventArgs>(HandleGestureEnded);
		return _runnable;
	}

	/// <summary>
	/// Sets the sound type.
	/// </summary>
	private void Start()
	{
		// Set in Start, so SoundType is only valid after Unity has called Start on this behaviour.
		SoundType = SoundType.Brake;
	}

	/// <summary>
	/// Simply routes the event to the one inherited. This was
	/// done to allow some more flexibility in the future.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void HandleGestureEnded(object sender, GestureBehaviourEventArgs e)
	{
		// Passes the event args on unchanged.
		OnGestureEnded(e);
	}

	/// <summary>
	/// Simply routes the event to the one inherited. This was
	/// done to allow some more flexibility in the future.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void HandleGestureStarted(object sender, GestureBehaviourEventArgs e)
	{
		OnGestureStarted(e);
	}
}
