/*
 * Shows a click-dismiss root when the step starts, then ends or cancels the step when that root
 * reports it is ready.
 */
using System;
using UnityEngine;

public class ClickDismissStepBehaviour : AbstractStepBehaviour {

  [SerializeField]
  private ShowRootWithClickDismissBehaviour _clickPrefab;
  private ShowRootWithClickDismissBehaviour _clickInstance;

  protected override void OnStartStep () {
    if (_clickInstance == null) {
      _clickInstance = _clickPrefab.Show ();
      _clickInstance.ReadyToDismiss += HandleReadyToDismiss;
      _clickInstance.ReadyToCancel += HandleReadyToCancel;
    }
  }

  void HandleReadyToCancel (object sender, EventArgs e) {
    Dismiss ();
    OnCancelled (EventArgs.Empty);
  }

  void HandleReadyToDismiss (object sender, EventArgs e) {
    Dismiss ();
    OnEnded (EventArgs.Empty);
  }

  /// <summary>
  /// Unhooks both handlers and clears the instance before the step raises Ended or Cancelled, so a
  /// restart from those events passes the null check in OnStartStep and shows a fresh root.
  /// </summary>
  void Dismiss () {
    if (_clickInstance != null) {
      _clickInstance.ReadyToDismiss -= HandleReadyToDismiss;
      _clickInstance.ReadyToCancel -= HandleReadyToCancel;
      _clickInstance.Dismiss ();
      _clickInstance = null;
    }
  }
}
