/*
 * Re-raises the start and end events of a set of gesture behaviours as its own events, with this
 * component as the sender and the original arguments. Handlers are attached when the Gestures
 * array is assigned and detached in OnDestroy.
 */
using UnityEngine;
using System;

public class ShowRootWithGestureEventBehaviour : AbstractShowRootBehaviour<ShowRootWithGestureEventBehaviour> 
{
	private AbstractGestureRunnableBehvaiour[] _gestures;


	public AbstractGestureRunnableBehvaiour[] Gestures 
	{
		private get
		{
			return _gestures;
		}
		// Assignment subscribes to every non-null gesture in the new array, and handlers on an
		// earlier array stay attached. Assigning the same array twice subscribes twice, so each
		// event would be relayed twice.
		set
		{
			_gestures = value;
			foreach( var gesture in Gestures )
			{
				if( gesture != null )
				{
				    gesture.GestureStarted += HandleGestureStarted;
				    gesture.GestureEnded += HandleGestureEnded;	
				}
			}
		}
	}
	public event EventHandler<GestureBehaviourEventArgs> GestureStarted;
	public event EventHandler<GestureBehaviourEventArgs> GestureEnded;



	#region Unsubscription
	void OnDestroy ()
	{
		// Gestures must have been assigned before this runs, since the loop reads it directly.
		foreach (var gesture in Gestures ) {
			if( gesture != null )
			{
				gesture.GestureStarted -= HandleGestureStarted;
		        gesture.GestureEnded -= HandleGestureEnded;
			}

		}
	}
	#endregion

	#region Event handlers
	void HandleGestureEnded (object sender, GestureBehaviourEventArgs e)
	{
		if(GestureEnded != null)
		{
			GestureEnded(this, e);
		}
	}

	void HandleGestureStarted (object sender, GestureBehaviourEventArgs e)
	{
		if(GestureStarted != null)
		{
			GestureStarted(this, e);
		}
	}
	#endregion
}
