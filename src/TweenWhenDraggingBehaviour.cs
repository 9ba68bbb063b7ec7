using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A behaviour to tween an object when dragging starts and ends. 
/// </summary>
/// <remarks>
/// This behaviour should live in a persistent scene. Since this uses Unity's event subscription 
/// system, object disposition will matter.
/// </remarks>
public class TweenWhenDraggingBehaviour : MonoBehaviour
{
	/// <summary>
	/// Occurs when tween finished playing.
	/// </summary>
	public event EventHandler<EventArgs> TweenFinishedPlaying;

	private DeviceOrientationBehaviour _orientationBehaviour;
	
	private DeviceOrientation _currentOrientation;
	
	[SerializeField]
	private DragTouchBehaviour[] _dragTouchBehaviours;
	
	[SerializeField]
	private List<UITweener> _tweens;
	
	[SerializeField]
	private DeviceOrientation _tweensEnabledDuringOrientation;
	
	/// <summary>
	/// Counts touches currently held, so tweens reverse only when the last finger lifts.
	/// </summary>
	private int _touchCount;
	
	private void Awake ()
	{
		_orientationBehaviour = DeviceOrientationBehaviour.Instance;

		// Null entries in the array are skipped, here and in OnDestroy.
		if (_dragTouchBehaviours.Length > 0) {
		
			foreach (DragTouchBehaviour dragTouchBehaviour in _dragTouchBehaviours) {
			
				if (dragTouchBehaviour != null) {
					dragTouchBehaviour.TouchStarted += HandleTouchStarted;
					dragTouchBehaviour.TouchEnded += HandleTouchEnded;
				}
			}
		}
		
		_touchCount = 0;
	}
	
	private void Start ()
	{
		_orientationBehaviour.OrientationChanged += HandleOrientationChanged;
	}
	
	private void HandleOrientationChanged (object sender, OrientationChangedEventArgs e)
	{
		_currentOrientation = e.CurrentOrientation;
	}
	
	private void OnDestroy ()
	{
		foreach (DragTouchBehaviour dragTouchBehaviour in _dragTouchBehaviours) {
		
			if (dragTouchBehaviour != null) {
				dragTouchBehaviour.TouchStarted -= HandleTouchStarted;
				dragTouchBehaviour.TouchEnded -= HandleTouchEnded;
			}
		}

		if (_orientationBehaviour != null) {
			_orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
		}
	}

	/// <summary>
	/// Handles the touch started event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">Event args.</param>
	private void HandleTouchStarted (object sender, PositionEventArgs e)
	{
		// Unknown as the configured orientation enables tweens in every orientation.
		if (_currentOrientation == _tweensEnabledDuringOrientation || _tweensEnabledDuringOrientation == DeviceOrientation.Unknown) {
		
			// Each start raises the count, so with two drags held it is 2 and one release leaves
			// the tweens forward.
			_touchCount++;
			
			if (_tweens != null) {
			
				_tweens.ForEach (t => t.callWhenFinished = "OnTweenCompleted");
				// Only the first tween's finish raises the event on the forward play.
				EventDelegate.Add (_tweens [0].onFinished, OnTweenCompleted);
				_tweens.ForEach (t => t.PlayForward ());
			
			}
		}
	}

	/// <summary>
	/// Handles the touch ended event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">Event args.</param>
	private void HandleTouchEnded (object sender, PositionEventArgs e)
	{
		if (_currentOrientation == _tweensEnabledDuringOrientation || _tweensEnabledDuringOrientation == DeviceOrientation.Unknown) {
		
			// Start and end are counted only in the enabled orientation; a turn between them can
			// leave the count unmatched.
			_touchCount--;
			
			// The count can drop below zero; <= 0 still lets tweens reverse in that case.
			if (_touchCount <= 0 && _tweens != null) {
			
				_tweens.ForEach (t => t.callWhenFinished = "OnTweenCompleted");
				// On reverse, the last tween's finish raises the event instead of the first's.
				EventDelegate.Add (_tweens [_tweens.Count - 1].onFinished, OnTweenCompleted);
				_tweens.ForEach (t => t.PlayReverse ());
			}
		}
	}

	/// <summary>
	/// Raises the tween completed event.
	/// </summary>
	private void OnTweenCompleted ()
	{
		if (TweenFinishedPlaying != null) {
			TweenFinishedPlaying (this, EventArgs.Empty);
		}
	}
}
