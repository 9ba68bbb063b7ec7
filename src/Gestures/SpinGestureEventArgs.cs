/*
 * Event data holding the spin velocity ratio, which lies between 0 and 1 after clamping.
 */
using System;

namespace Gestures
{

public class SpinGestureEventArgs : EventArgs
{
	public float VelocityRatio { get; set; }
}
}
