/*
 * A step that shows an instance of a prefab root and ends when a chosen presentation raises Ended,
 * after dismissing the shown instance. While an instance exists, starting the step again neither
 * shows another instance nor subscribes again.
 */
using UnityEngine;
using System;

public class PresentationEndedStepBehaviour : AbstractStepBehaviour
{
    [SerializeField]
    private PresentationBehaviour _presentation;
    [SerializeField]
    private ShowRootBehaviour _showRootPrefab;

    private ShowRootBehaviour _instance;

    protected override void OnStartStep()
    {
        if (this._instance == null)
        {
            this._presentation.Ended += HandlePresentationEnded;
            this._instance = this._showRootPrefab.Show();
        }
    }

    private void HandlePresentationEnded(object sender, EventArgs e)
    {
        if (this._instance != null)
        {
            this._presentation.Ended -= HandlePresentationEnded;
            this._instance.Dismiss();
            this._instance = null;
        }
        // The step reports Ended even if no instance was showing.
        this.OnEnded(EventArgs.Empty);
    }
}
