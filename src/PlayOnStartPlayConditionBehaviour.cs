/*
 * A play condition that is met as soon as Start runs, when it raises the condition-met
 * notification once. ResetState only clears IsMet and does not raise the notification again.
 */
using System;
using UnityEngine;

public class PlayOnStartPlayConditionBehaviour : AbstractPresentationPlayConditionBehaviour
{

    void Start()
    {
        this.IsMet = true;
        this.OnPlayConditionMet(EventArgs.Empty);
    }

    public override void ResetState ()
    {
        this.IsMet = false;
    }
}
