/*
 * Meets the condition in one of two ways: when the click-dismissable step ends, or, once the
 * trick-mode presentation has ended, a set delay after the next joystick move. _canRecieveDrive
 * gates the joystick path: it opens when the trick presentation ends and closes again when a move
 * starts the delay, so only one delay starts per opening. Each handler unhooks itself after use,
 * and ResetState restores them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OllieConfusedConditionBehaviour : AbstractPresentationPlayConditionBehaviour {

  [SerializeField]
  private DragTouchBehaviour _joystick;

  [SerializeField]
  private AbstractStepBehaviour _clickDismissable;

  [SerializeField]
  private PresentationBehaviour _trickModePresentation;

  private bool _canRecieveDrive;
  [SerializeField]
  private float _delayAfterTrickTutorial = 10.0f;

  private Coroutine _delayRoutine;

  void Awake () {
    _joystick.PositionChanged += HandlePositionChanged;
    _clickDismissable.Ended += HandleReadyToDismiss;
    _trickModePresentation.Ended += HandleEnded;
    _canRecieveDrive = false;
  }

  void HandleEnded (object sender, PresentationBehaviour.PresentationEndedEventArgs e) {
    _trickModePresentation.Ended -= HandleEnded;
    _canRecieveDrive = true;
  }

  /// <summary>
  /// Unhooked first, so the step ending again cannot raise the condition twice.
  /// </summary>
  void HandleReadyToDismiss (object sender, EventArgs e) {
    _clickDismissable.Ended -= HandleReadyToDismiss;
    IsMet = true;
    OnPlayConditionMet (EventArgs.Empty);
  }

  void OnDestroy () {
    _joystick.PositionChanged -= HandlePositionChanged;
    _clickDismissable.Ended -= HandleReadyToDismiss;
    _trickModePresentation.Ended -= HandleEnded;
    _canRecieveDrive = false;
  }

  /// <summary>
  /// Moves before the trick presentation has ended are ignored, and the handler stays attached.
  /// </summary>
  void HandlePositionChanged (object sender, PositionEventArgs e) {
    if (_canRecieveDrive) {
      _joystick.PositionChanged -= HandlePositionChanged;
      _canRecieveDrive = false;
      _delayRoutine = StartCoroutine (ShowAfterDelay ());
    }
  }

  /// <summary>
  /// Removes and then adds every handler again, so each handler is attached exactly once.
  /// </summary>
  public override void ResetState () {
    if (_delayRoutine != null) {
      StopCoroutine (_delayRoutine);
      _delayRoutine = null;
    }
    _joystick.PositionChanged -= HandlePositionChanged;
    _clickDismissable.Ended -= HandleReadyToDismiss;
    _trickModePresentation.Ended -= HandleEnded;
    _joystick.PositionChanged += HandlePositionChanged;
    _clickDismissable.Ended += HandleReadyToDismiss;
    _trickModePresentation.Ended += HandleEnded;

    IsMet = false;
    _canRecieveDrive = false;
  }

  /// <summary>
  /// Stopped on reset, so a pending delay cannot mark the condition met after ResetState.
  /// </summary>
  IEnumerator ShowAfterDelay () {
    // WaitForSeconds uses scaled time, so the wait stretches if the time scale is lowered.
    yield return new WaitForSeconds (_delayAfterTrickTutorial);
    IsMet = true;
    OnPlayConditionMet (EventArgs.Empty);
  }

}
