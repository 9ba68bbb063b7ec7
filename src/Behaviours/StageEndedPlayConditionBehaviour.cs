/*
 * Reports its play condition as met once the assigned stage presentation ends. It subscribes to
 * that end event in Awake.
 */
using UnityEngine;

namespace Behaviours {

  public class StageEndedPlayConditionBehaviour : AbstractPresentationPlayConditionBehaviour {

    [SerializeField]
    private StagePresentation.Behaviours.StageBehaviour _stagePresentation;

    #region MonoBehaviour

    private void Awake() {
      _stagePresentation.Ended += HandleEnded;
    }

    #endregion

    #region Private methods

    private void HandleEnded(object sender, StagePresentation.StageEndedEventArgs e) {
      IsMet = true;
    }

    #endregion

    #region AbstractRunConditionBehaviour overrides

    /// <summary>
    /// Resetting leaves IsMet as it is, so a condition already met by the stage ending stays set.
    /// </summary>
    public override void ResetState() {
      // we do absolutely nothing here.
    }
    #endregion
  }
}
