/*
 * Event data carrying the gesture that raised a start or end event.
 */
using System;
using UnityEngine;

namespace Gestures
{

public class GestureEventArgs : EventArgs
{
	public IGesture Gesture { get; set; }
	
	public GestureEventArgs ()
	{
	}
}
}
