/*
 * Watches a pause stage. When the stage ends with the expected resolution (help clicked by
 * default), it resets the conditions of every listed conditional presentation and then raises
 * ReadyToReplayTutorials. Any other resolution is ignored. If no stage is assigned, nothing is
 * subscribed and the event never fires.
 */
using System;
using UnityEngine;
using StagePresentation.Behaviours;

public class ResetTutorialsBehaviour : MonoBehaviour
{
    [SerializeField]
    private ConditionalPlayPresentationBehaviour[] _conditionalPlayBehaviours;
    [SerializeField]
    private StageBehaviour _pauseStage;
    [SerializeField]
    private ConditionResolution _expectedResolution = ConditionResolution.HelpClicked;
    public event EventHandler<EventArgs> ReadyToReplayTutorials;

    private void Awake()
    {
        if (this._pauseStage != null)
        {
            this._pauseStage.Ended += HandleEnded;
        }
    }

    private void HandleEnded(object sender, StagePresentation.StageEndedEventArgs e)
    {
        // The stage reports its resolution as an int, so the enum is cast for the comparison.
        if (e.ResolutionCode == (int)this._expectedResolution)
        {
            foreach(var singleBehaviour in this._conditionalPlayBehaviours)
            {
                if (singleBehaviour != null)
                {
                    singleBehaviour.ResetConditions();
                }   
            }
            // The event is raised after the resets, so listeners see conditions that are already
            // cleared.
            if (this.ReadyToReplayTutorials != null)
            {
                this.ReadyToReplayTutorials(this, EventArgs.Empty);
            }
        }
    }
}
