/*
 * Holds the gestures of one gesture area and passes each touch, position and time update to all of
 * them in insertion order. It also coordinates them: any other gesture starting ends the
 * single-tap-hold gesture when one is set. A final gesture disables all the others, and any end
 * re-enables every gesture in the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gestures
{
public class GestureController
{
	private readonly List<IGesture> _gestures = new List<IGesture>();
	
	public List<IGesture> Gestures
	{
		get { return _gestures; }
	}
	
	/// <summary>
	/// Write-only from outside; if it is left null, the single-tap-hold handling in
	/// HandleGestureStarted is skipped.
	/// </summary>
	public SingleTapHoldGesture SingleTapHold { private get; set; }
	
	public GestureController ()
	{

	}

	public void AddGesture(IGesture gesture)
	{
		gesture.GestureStarted += HandleGestureStarted;
		gesture.GestureEnded += HandleGestureEnded;
		gesture.VelocityGestureEnded += HandleGestureEnded;
		
		_gestures.Add(gesture);
	}

	private void HandleGestureEnded (object sender, GestureEventArgs e)
	{
		// Also runs on a velocity end, so gestures disabled by a final gesture become enabled
		// again as soon as any gesture finishes.
		_gestures.ForEach(g => g.GestureEnabled = true);
	}

	private void HandleGestureStarted (object sender, GestureEventArgs e)
	{
		if(SingleTapHold != null && e.Gesture != SingleTapHold)
		{
			SingleTapHold.EndGesture();
		}
		
		if(e.Gesture.IsFinalGesture)
		{
			foreach(var gesture in _gestures)
			{
				if(gesture != e.Gesture)
				{
					gesture.GestureEnabled = false;	
				}
			}
		}
	}

	public void EvaluateTouchStarted (PositionEventArgs positionEventArgs)
	{
		_gestures.ForEach(g => g.EvaluateTouchStarted(positionEventArgs));
	}

	public void EvaluatePositionChanged (PositionEventArgs positionEventArgs)
	{
		_gestures.ForEach(g => g.EvaluatePositionChanged(positionEventArgs));
	}

	public void EvaluateTouchEnded (PositionEventArgs positionEventArgs)
	{
		_gestures.ForEach(g => g.EvaluateTouchEnded(positionEventArgs));
	}

	public void Update (float fixedTime)
	{
		_gestures.ForEach(g => g.Update(fixedTime));
	}

	public void EndGestures ()
	{
		_gestures.ForEach(g => g.EndGesture());
	}
}
}
