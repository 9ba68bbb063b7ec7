/*
 * Shows a root when the step starts; on the one-touch button's touch start it dismisses the root,
 * unhooks and ends the step, and Ended is raised on each touch that reaches the handler.
 */
using System;
using UnityEngine;

public class OneTouchButtonClickDismissStepBehaviour : AbstractStepBehaviour {

  [SerializeField]
  private OneTouchCalibrateButton _button;

  [SerializeField]
  private ShowRootBehaviour _rootPrefab;
  private ShowRootBehaviour _rootInstance;

  protected override void OnStartStep () {
    if (_button != null) {
      _button.TouchStarted += HandleTouchStarted;
    }
    if (_rootInstance == null) {
      _rootInstance = _rootPrefab.Show ();
    }
  }

  void HandleTouchStarted (object sender, EventArgs e) {
    if (_rootInstance != null) {
      _button.TouchStarted -= HandleTouchStarted;
      _rootInstance.Dismiss ();
      _rootInstance = null;
    }
    OnEnded (EventArgs.Empty);
  }
}
