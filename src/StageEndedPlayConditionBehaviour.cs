/*
 * A play condition that is met when a stage ends with the expected resolution code. On that first
 * match it unsubscribes, so later ends are ignored until ResetState subscribes again and clears
 * IsMet. Ends with other codes leave it subscribed.
 */
using System;
using UnityEngine;
using StagePresentation;
using StagePresentation.Behaviours;

public class StageEndedPlayConditionBehaviour : AbstractPresentationPlayConditionBehaviour {

	[SerializeField]
	private StageBehaviour _stage;
    [SerializeField]
    private ConditionResolution _expectedResolution;

    /// <summary>
    /// Subscribes again, so a reset condition can be met by a later stage end.
    /// </summary>
    public override void ResetState ()
    {
        // Removing any existing handler before adding one keeps at most one subscription attached.
        this.UnregisterStageEnded();
        if (this._stage != null)
        {
            this._stage.Stage.Ended += HandleEnded;
        }
        this.IsMet = false;
    }

	void Awake ()
	{
		// Awake has no null check, so _stage must be assigned here.
		this._stage.Stage.Ended += HandleEnded;
	}

	void OnDestroy ()
	{
        this.UnregisterStageEnded();
    }

	private void HandleEnded (object sender, StagePresentation.StageEndedEventArgs e)
	{
        // For example, an end whose code differs from the cast expected resolution leaves both
        // IsMet and the subscription untouched.
        if (e.ResolutionCode == (int)this._expectedResolution)
        {
            this.UnregisterStageEnded();
            this.IsMet = true;
            this.OnPlayConditionMet(EventArgs.Empty);
        }
	}

    private void UnregisterStageEnded()
    {
        if (this._stage != null)
        {
            this._stage.Stage.Ended -= HandleEnded;
        }
    }
}
