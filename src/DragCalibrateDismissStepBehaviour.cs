/*
 * Shows a root when the step starts; on the calibrate behaviour's touch release it dismisses the
 * root, unhooks and ends the step.
 */
using System;
using UnityEngine;

public class DragCalibrateDismissStepBehaviour : AbstractStepBehaviour {

  [SerializeField]
  private DragCalibrateBehaviour _calibrate;

  [SerializeField]
  private ShowRootBehaviour _rootPrefab;
  private ShowRootBehaviour _rootInstance;

  protected override void OnStartStep () {
    if (_calibrate != null) {
      _calibrate.TouchReleased += HandleTouchReleased;
    }
    if (_rootInstance == null) {
      _rootInstance = _rootPrefab.Show ();
    }
  }

  void HandleTouchReleased (object sender, EventArgs e) {
    if (_rootInstance != null) {
      _calibrate.TouchReleased -= HandleTouchReleased;
      _rootInstance.Dismiss ();
      _rootInstance = null;
    }
    // Ended is raised on every release that reaches here, even when no root is showing.
    OnEnded (EventArgs.Empty);
  }
}
