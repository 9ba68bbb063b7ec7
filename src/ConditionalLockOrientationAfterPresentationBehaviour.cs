/*
 * Force-locks the device orientation when a presentation starts or ends, according to two flags,
 * and releases that lock the first time any listed condition raises PlayConditionMet. The one-shot
 * release is kept by _conditionHasBeenMet and by unhooking every condition once one fires. Reset,
 * called on replay-tutorials and by the backgrounding reset, clears the flag, resets each
 * condition and hooks them again, so the lock can be released once more.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ConditionalLockOrientationAfterPresentationBehaviour : MonoBehaviour {

  [SerializeField]
  private AbstractPresentationPlayConditionBehaviour[] _conditions;

  [SerializeField]
  private ResetTutorialsBehaviour _resetTutorials;

  [SerializeField]
  private bool _lockOnPresentationStarted;

  /// <summary>
  /// By default the lock is applied when the presentation ends, not when it starts.
  /// </summary>
  [SerializeField]
  private bool _lockOnPresentationEnded = true;

  [SerializeField]
  private PresentationBehaviour _presentation;

  [SerializeField]
  private List<DeviceOrientation> _supportedOrientations;

  [Tooltip ("If the current orientation is not supported, we will force this one.")]
  [SerializeField]
  private DeviceOrientation _defaultLockOrientation;

  private DeviceOrientationBehaviour _orientation;
  private bool _conditionHasBeenMet;


  void Awake () {
    _orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
    _presentation.Ended += HandleEnded;
    _presentation.Started += HandleStarted;
    _resetTutorials.ReadyToReplayTutorials += HandleReadyToReplayTutorials;

    RegisterConditions ();
  }

  void Start () {
    _conditionHasBeenMet = false;
  }

  void HandleReadyToReplayTutorials (object sender, EventArgs e) {
    Reset ();
  }

  void OnDestroy () {
    UnRegisterConditions ();
    _presentation.Ended -= HandleEnded;
    _presentation.Started -= HandleStarted;
    _resetTutorials.ReadyToReplayTutorials -= HandleReadyToReplayTutorials;
  }

  void HandleStarted (object sender, EventArgs e) {
    DebugLogManager.Log ("ConditionalLockOrientationAfterPresentationBehaviour+HandleStarted",
      DebugLogManager.LogLevel.Info);
    if (_lockOnPresentationStarted) {
      LockOrientation ();
    }
  }

  void HandleEnded (object sender, PresentationBehaviour.PresentationEndedEventArgs e) {
    if (_lockOnPresentationEnded) {
      LockOrientation ();
    }
  }

  void LockOrientation () {
    // ForceLock always runs first; the forced orientation below is only a fallback.
    _orientation.ForceLock ();

    // Example: default Portrait, supported Portrait and PortraitUpsideDown, last good
    // LandscapeLeft; it is not in the list, so Portrait is forced. With default Unknown only the
    // lock is applied.
    if (_defaultLockOrientation != DeviceOrientation.Unknown && !_supportedOrientations.Contains (_orientation.LastGoodOrientation)) {
      _orientation.ForceOrientation (_defaultLockOrientation);
    }
  }

  void UnRegisterConditions () {
    foreach (AbstractPresentationPlayConditionBehaviour condition in _conditions) {
      if (condition != null) {
        condition.PlayConditionMet -= HandlePlayConditionMet;
      }
    }
  }

  void RegisterConditions () {
    foreach (AbstractPresentationPlayConditionBehaviour condition in _conditions) {
      if (condition != null) {
        condition.PlayConditionMet += HandlePlayConditionMet;
      }
    }
  }

  /// <summary>
  /// The flag makes the release happen once even if several conditions fire in the same pass.
  /// </summary>
  public void HandlePlayConditionMet (object sender, EventArgs e) {
    if (!_conditionHasBeenMet) {
      UnRegisterConditions ();
      _conditionHasBeenMet = true;
      _orientation.RemoveForceLock ();
    }
  }

  public void Reset () {
    _conditionHasBeenMet = false;

    if (_conditions != null) {
      foreach (AbstractPresentationPlayConditionBehaviour condition in _conditions) {
        if (condition != null) {
          condition.ResetState ();
        }
      }
    }

    RegisterConditions ();
  }
}
