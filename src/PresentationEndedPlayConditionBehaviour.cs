/*
 * A play condition that becomes met when a chosen presentation ends. It can optionally also count
 * a cancelled end, and it can meet either at once or after a delay in seconds run in a coroutine.
 * Meeting sets IsMet and raises the condition-met notification. It stays subscribed until
 * destroyed, so each later qualifying end can meet it again.
 */
using System;
using System.Collections;
using UnityEngine;

public class PresentationEndedPlayConditionBehaviour : AbstractPresentationPlayConditionBehaviour
{

    [SerializeField]
    private PresentationBehaviour _presentationTrigger;
    [SerializeField]
    private bool _playAfterDelay;
    [SerializeField]
    private float _delayTime;
    [SerializeField]
    private bool _alsoMetOnCancelled;

    void Awake()
    {
        this._presentationTrigger.Ended += HandlePresentationEnded;
    }

    void OnDestroy()
    {
        if (this._presentationTrigger != null)
        {
            this._presentationTrigger.Ended -= HandlePresentationEnded;
        }
    }

    private void HandlePresentationEnded(object sender, PresentationBehaviour.PresentationEndedEventArgs e)
    {
        if (this.ShouldPlay(e.WasCancelled))
        {
            if (this._playAfterDelay)
            {
                this.StartCoroutine(this.SendConditionMetAfterDelay());
            }
            else
            {
                this.SendConditionMetEvent();
            }
        }
    }

    public override void ResetState ()
    {
        this.IsMet = false;
        // Stopping coroutines cancels a pending delayed meet, so an end received before the reset
        // cannot meet the condition afterwards.
        this.StopAllCoroutines();
    }

    private bool ShouldPlay(bool wasCancelled)
    {
        // A normal end always qualifies. A cancelled end qualifies only when _alsoMetOnCancelled
        // is set.
        return !wasCancelled || this._alsoMetOnCancelled;
    }

    private IEnumerator SendConditionMetAfterDelay()
    {
        yield return new WaitForSeconds(this._delayTime);
        this.SendConditionMetEvent();
    }

    private void SendConditionMetEvent()
    {
        this.IsMet = true;
        this.OnPlayConditionMet(EventArgs.Empty);
    }
}
