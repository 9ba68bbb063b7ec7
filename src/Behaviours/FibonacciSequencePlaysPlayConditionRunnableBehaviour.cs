/*
 * Meets the play condition when the stored play count is a Fibonacci number, rechecked on every
 * evaluation.
 */
using UnityEngine;

namespace Behaviours {
  public class FibonacciSequencePlaysPlayConditionRunnableBehaviour :
  AbstractPresentationPlayConditionBehaviour {
    
    protected override void OnEvaluateCondition () {
      SettingsController settings = LazySingletonBehaviour<SettingsController>.Instance;
      int plays = settings.NumberOfPlays;
      IsMet = IsInSequence (plays);
    }

    /// <summary>
    /// n steps through 0, 1, 2, 3, 5, 8 and the loop stops once n reaches plays: 5 returns true, 4
    /// jumps from 3 to 5 and returns false, and 0 or less returns false.
    /// </summary>
    private bool IsInSequence (int plays) {
      int previous = 0;
      int n = 0;
      while (n < plays) {

        if (n > 1) {
          int next = n + previous;
          previous = n;
          n = next;
        } else {
          previous = n;
          n++;
        }

        if (n == plays) {
          return true;
        }
      }
      return false;
    }

    public override void ResetState () {

    }
  }
}
