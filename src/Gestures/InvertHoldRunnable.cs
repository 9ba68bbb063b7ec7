/*
 * Runs an upside-down trick for as long as the gesture is held. StartGesture flips the trick
 * controller's Inverted flag and sends the upside-down-on message. EndGesture flips the flag back
 * and sends the off message.
 */
using System;
using Oval;
using Drive;
using Tricks;

namespace Gestures
{

public class InvertHoldRunnable : IGestureRunnable
{
	public OvalMessageQueue OvalMessageQueue { private get; set; }
	public MovementController MovementController { get; set; }
	public TrickController TrickController { get; set; }
	
	public event EventHandler<GestureBehaviourEventArgs> GestureStarted;
	public event EventHandler<GestureBehaviourEventArgs> GestureEnded;

	#region IGestureRunnable implementation
	
	public void StartGesture (float velocity)
	{
		// OvalMessageQueue and TrickController are used without null checks, so both must be set
		// before a gesture starts.
		TrickController.Inverted = !TrickController.Inverted;
		OvalMessageQueue.SendOval(OvalHelper.GetUpsideDownTrickString(true));
		
		if(GestureStarted != null){
			GestureStarted(this, new GestureBehaviourEventArgs());	
		}
	}
	
	public void EndVelocityGesture (float velocity)
	{
	}

	public void EndGesture ()
	{
		TrickController.Inverted = !TrickController.Inverted;
		OvalMessageQueue.SendOval(OvalHelper.GetUpsideDownTrickString(false));

		if(GestureEnded != null){
			GestureEnded(this, new GestureBehaviourEventArgs());	
		}
	}

	public void Update (float fixedTime)
	{
	}
	#endregion
}
}
