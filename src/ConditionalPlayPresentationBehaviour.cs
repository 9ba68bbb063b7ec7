/*
 * Starts its presentation once, when any listed condition raises PlayConditionMet while every
 * precondition reports met. Preconditions are only polled at that moment and never subscribed to,
 * so a precondition turning true later starts nothing until a condition fires again.
 * ResetConditions, called by the backgrounding reset, clears _played, resets both lists and the
 * presentation, and hooks the conditions again.
 */
using System;
using UnityEngine;

public class ConditionalPlayPresentationBehaviour : MonoBehaviour {

  [SerializeField]
  private AbstractPresentationPlayConditionBehaviour[] _preconditions;

  [SerializeField]
  private AbstractPresentationPlayConditionBehaviour[] _conditions;

  [SerializeField]
  private PresentationBehaviour _presentation;

  private bool _played;

  void Awake () {
    RegisterConditions ();
  }

  /// <summary>
  /// Like registration, these loops skip null entries; they assume both arrays are assigned.
  /// </summary>
  public void ResetConditions () {
    _played = false;
    foreach (AbstractPresentationPlayConditionBehaviour precondition in _preconditions) {
      if (precondition != null) {
        precondition.ResetState ();
      }
    }
    foreach (AbstractPresentationPlayConditionBehaviour condition in _conditions) {
      if (condition != null) {
        condition.ResetState ();
      }
    }
    RegisterConditions ();
    _presentation.Reset ();
  }

  void RegisterConditions () {
    foreach (AbstractPresentationPlayConditionBehaviour condition in _conditions) {
      if (condition != null) {
        condition.PlayConditionMet += HandlePlayConditionMet;
      }
    }
  }

  bool ShouldStartPresentation () {
    bool hasMetPreconditions = HasMetPreconditions ();
    
    // Only the object named MainPresentation writes this debug line.
    if (gameObject.name == "MainPresentation") {
      DebugLogManager.Log ("ConditionalPlayPresentationBehaviour+ShouldStartPresentation: played: " + _played +
        " preconditions met: " + hasMetPreconditions,
        DebugLogManager.LogLevel.Info);
    }
    return !_played && HasMetPreconditions ();
  }

  /// <summary>
  /// A null array, an empty array or null entries all count as met; the first unmet precondition
  /// returns false.
  /// </summary>
  bool HasMetPreconditions () {
    if (_preconditions != null) {
      foreach (AbstractPresentationPlayConditionBehaviour condition in _preconditions) {
        if (condition != null && !condition.IsConditionMet ()) {
          return false;
        }
      }
    }
    return true;
  }

  void HandlePlayConditionMet (object sender, EventArgs e) {
    if (ShouldStartPresentation ()) {
      // Unhooking and setting _played before starting keeps a condition raised during
      // StartPresentation from starting it a second time.
      UnregisterConditions ();
      _played = true;
      _presentation.StartPresentation ();
    }
  }

  void UnregisterConditions () {
    foreach (AbstractPresentationPlayConditionBehaviour condition in _conditions) {
      if (condition != null) {
        condition.PlayConditionMet -= HandlePlayConditionMet;
      }
    }
  }
}
