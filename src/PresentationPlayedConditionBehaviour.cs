/*
 * A play condition that becomes met once the watched presentation starts, either immediately or
 * after a delay in seconds. The handler removes itself on the first start, so only one start
 * counts until ResetState subscribes again and clears IsMet. Meeting sets IsMet before it raises
 * the condition-met notification.
 */
using System;
using System.Collections;
using UnityEngine;

public class PresentationPlayedConditionBehaviour : AbstractPresentationPlayConditionBehaviour
{

    [SerializeField]
    private PresentationBehaviour _presentation;
    [SerializeField]
    [Tooltip("The delay, in seconds, after the presentation plays before this condition will be met. 0 or <0 is immediate.")]
    private float _delay;

    void Awake()
    {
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
        // Unsubscribing first means another start during the delay cannot launch a second
        // coroutine.
        this._presentation.Started -= HandlePresentationStarted;
        // The coroutine is used only for a positive delay; for example, 1.5 waits one and a half
        // seconds and then meets the condition.
        if (this._delay <= 0f)
        {
            this.MeetCondition();
        }
        else
        {
            this.StartCoroutine(this.MeetConditionAfterDelay());
        }
    }

    public override void ResetState()
    {
        // The handler is removed before it is added, so resetting twice before a start attaches it
        // once; pending delayed meets are cancelled, so a reset condition is not met later.
        this._presentation.Started -= HandlePresentationStarted;
        this._presentation.Started += HandlePresentationStarted;
        this.IsMet = false;
        this.StopAllCoroutines();
    }

    private IEnumerator MeetConditionAfterDelay()
    {
        yield return new WaitForSeconds(this._delay);
        this.MeetCondition();
    }

    private void MeetCondition()
    {
        this.IsMet = true;
        this.OnPlayConditionMet(EventArgs.Empty);
    }
}
