/*
 * Event data naming the gesture behaviour and runnable behaviour for a start or end.
 */
using System;
using Gestures;

public class GestureBehaviourEventArgs : EventArgs
{

	public AbstractGestureBehaviour TrackedGesture { get; set; }
	public AbstractGestureRunnableBehvaiour GestureRunnableBehaviour { get; set; }

}
