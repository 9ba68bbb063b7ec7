/*
 * Met on the first joystick position change after waking or a reset; the handler unhooks itself,
 * and _set records whether it is attached so ResetState never attaches it twice.
 */
using System;
using UnityEngine;

public class DriveHasOcurredPlayConditionBehaviour : AbstractPresentationPlayConditionBehaviour {

  [SerializeField]
  private DragTouchBehaviour _joystick;
  private bool _set;

  void Awake () {
    RegisterHandlers ();
  }

  void OnDestroy () {
    UnregisterHandlers ();
  }

  public override void ResetState () {
    if (!_set) {
      RegisterHandlers ();
    }
    IsMet = false;
  }

  void RegisterHandlers () {
    _set = true;
    _joystick.PositionChanged += HandlePositionChanged;
  }

  void HandlePositionChanged (object sender, PositionEventArgs e) {
    UnregisterHandlers ();
    IsMet = true;
    OnPlayConditionMet (EventArgs.Empty);
  }

  void UnregisterHandlers () {
    _set = false;
    _joystick.PositionChanged -= HandlePositionChanged;
  }
}
