/*
 * Data for one touch event: the touch, its movement delta, its world and normalized positions, and
 * a velocity.
 */
using UnityEngine;
using System;

public class PositionEventArgs : EventArgs
{
	public UICamera.MouseOrTouch Touch { get; set; }
	public Vector2 Delta { get; set; }
	public Vector3 WorldTouchPosition { get; set; }
	public Vector2 NormalizedTouchPosition { get; set; }
    public float Velocity { get; set; }
}
