/*
 * A presentation play condition that becomes met the first time the tutorial-reset component
 * raises ReadyToReplayTutorials, and then reports it through OnPlayConditionMet.
 */
using System;
using UnityEngine;

public class ReplayTutorialsSelectedPlayConditionBehaviour : AbstractPresentationPlayConditionBehaviour
{
    [SerializeField]
    private ResetTutorialsBehaviour _resetTutorials;

    public ReplayTutorialsSelectedPlayConditionBehaviour()
    {

    }

    private void Awake()
    {
        _resetTutorials.ReadyToReplayTutorials += HandleReadyToReplayTutorials;
    }

    private void OnDestroy()
    {
        if (_resetTutorials != null)
        {
            _resetTutorials.ReadyToReplayTutorials -= HandleReadyToReplayTutorials;
        }
    }

    private void HandleReadyToReplayTutorials(object sender, EventArgs e)
    {
        // Unsubscribes on the first event so the condition fires only once until ResetState
        // subscribes again.
        _resetTutorials.ReadyToReplayTutorials -= HandleReadyToReplayTutorials;

        IsMet = true;

        OnPlayConditionMet(e);
    }

    public override void ResetState()
    {
        // Removing before adding leaves exactly one subscription even if the handler was still
        // attached.
        _resetTutorials.ReadyToReplayTutorials -= HandleReadyToReplayTutorials;
        _resetTutorials.ReadyToReplayTutorials += HandleReadyToReplayTutorials;

        IsMet = false;
    }
}
