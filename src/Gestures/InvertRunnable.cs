/*
 * Toggles an upside-down trick on each start. A private flag alternates with every StartGesture,
 * and both the message sent and the trick controller's Inverted value follow that flag. EndGesture
 * only raises GestureEnded and leaves the inversion in place.
 */
using System;
using Oval;
using Drive;
using Tricks;

namespace Gestures
{
	
public class InvertRunnable : IGestureRunnable
{
	private bool _isInverted;
	
	public OvalMessageQueue OvalMessageQueue { private get; set; }
	public MovementController MovementController { get; set; }
	public TrickController TrickController { get; set; }
	
	public event EventHandler<GestureBehaviourEventArgs> GestureStarted;
	public event EventHandler<GestureBehaviourEventArgs> GestureEnded;
	
	#region IGestureRunnable implementation
	public void StartGesture (float velocity)
	{
		_isInverted = !_isInverted;
		OvalMessageQueue.SendOval(OvalHelper.GetUpsideDownTrickString(_isInverted));
		// This overwrites rather than toggles, so any change made to Inverted elsewhere is
		// replaced by this runnable's own flag.
		TrickController.Inverted = _isInverted;
		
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
	#endregion

}
}
