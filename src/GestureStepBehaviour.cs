/*
 * Shows a gesture root and hooks every listed gesture when the step starts; the first gesture to
 * end unhooks all of them, dismisses the root and ends the step.
 */
using System;
using UnityEngine;
using Connection;

public class GestureStepBehaviour : AbstractStepBehaviour {

	[SerializeField]
	private AbstractGestureRunnableBehvaiour[] _gestures;

	[SerializeField]
	private ShowRootBehaviour _gesturePrefab;

	private ShowRootBehaviour _gestureInstance;

	protected override void OnStartStep () {
		// The null check keeps a second start from hooking the gestures twice while a root is
		// showing.
		if (_gestureInstance == null) {
			foreach (AbstractGestureRunnableBehvaiour gesture in _gestures) {
				gesture.GestureEnded += HandleGestureEnded;
			}
			_gestureInstance = _gesturePrefab.Show ();
		}
	}

	void HandleGestureEnded (object sender, GestureBehaviourEventArgs e) {
		foreach (AbstractGestureRunnableBehvaiour gesture in _gestures) {
			gesture.GestureEnded -= HandleGestureEnded;
		}
		if (_gestureInstance != null) {
			_gestureInstance.Dismiss ();
			_gestureInstance = null;
		}
		OnEnded (EventArgs.Empty);
	}

}
