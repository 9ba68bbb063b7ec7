/*
 * An inspector-configured factory that turns its serialized thresholds into a SwipeGesture for the
 * base behaviour.
 */
using UnityEngine;
using System;
using Gestures;

public class SwipeGestureBehaviour : AbstractGestureBehaviour {


	/// <summary>
	/// A non-zero value on both axes makes a diagonal swipe, which needs both thresholds and is
	/// never cancelled.
	/// </summary>
	[SerializeField]
	[Tooltip("This is the amount of distance the swipe must traverse on the X axis, with -1 being to the left and 1 being to the right. A 0 value means it doesn't use this axis.")]
	[Range(-1f, 1f)]
	private float
		_xDistance;
	
	[SerializeField]
	[Tooltip("This is the amount of distance the swipe must traverse on the Y axis, with -1 being down and 1 being up. A 0 value means it doesn't use this axis.")]
	[Range(-1f, 1f)]
	private float
		_yDistance;

	/// <summary>
	/// The cancel distances apply only to single-axis swipes: horizontal swipes check vertical
	/// drift against _yCancelDistance, and vertical swipes check horizontal drift against
	/// _xCancelDistance.
	/// </summary>
	[SerializeField]
	[Range(0f, 1f)]
	private float
		_xCancelDistance = 1f;
	
	[SerializeField]
	[Range(0f, 1f)]
	private float
		_yCancelDistance = 1f;
	
	/// <summary>
	/// This is compared with the gap between the Update time at swipe start and the Update time at
	/// release.
	/// </summary>
	[SerializeField]
	[Tooltip("This is the time, in seconds, that the finger must be released after detecting a swipe for the swipe to be counted. If it's held longer than this, then it is cancelled.")]
	private float
		_releaseTolerance = .1f;


	protected override IGesture GetConfiguredGesture (IGestureRunnable runnable)
	{
		// _isFinalGesture comes from the base class.
		return new SwipeGesture(runnable) {
			XDistance = _xDistance,
			XCancelDistance = _xCancelDistance,
			YDistance = _yDistance,
			YCancelDistance = _yCancelDistance,
			ReleaseTolerance = _releaseTolerance,
			IsFinalGesture = _isFinalGesture
		};
	}
}
