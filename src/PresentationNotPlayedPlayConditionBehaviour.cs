/*
 * A play condition that is met from Awake until the watched presentation first starts. That start
 * clears IsMet and unsubscribes, so later starts change nothing until ResetState sets IsMet again
 * and listens again. It never raises the condition-met notification itself.
 */
using System;
using UnityEngine;

public class PresentationNotPlayedPlayConditionBehaviour : AbstractPresentationPlayConditionBehaviour {

    [SerializeField]
    private PresentationBehaviour _presentation;

    void Awake()
    {
        this.IsMet = true;
        this._presentation.Started += HandlePresentationStarted;
    }

    void OnDestroy()
    {
        if (this._presentation != null)
        {
            this._presentation.Started -= HandlePresentationStarted;
        }
    }

    private void HandlePresentationStarted(object sender, EventArgs e)
    {
        // The handler removes itself, so one start is enough to leave the condition unmet.
        this.IsMet = false;
        this._presentation.Started -= HandlePresentationStarted;
    }

    /// <summary>
    /// Calling this twice without a start in between still subscribes once.
    /// </summary>
    public override void ResetState ()
    {
        this.IsMet = true;
        this._presentation.Started -= HandlePresentationStarted;
        this._presentation.Started += HandlePresentationStarted;
    }
}
