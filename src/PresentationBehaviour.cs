/*
 * Plays a sequence of steps in order. Each step starts only after the previous one raises Ended,
 * and a Cancelled from any step ends the whole presentation early. Handlers are attached to a step
 * just before it starts and detached when it finishes, so only one step is listened to at a time.
 * Started fires only when there is at least one step. Ended reports WasCancelled as true after a
 * cancel and false after the last step.
 */
using System;
using UnityEngine;

public class PresentationBehaviour : MonoBehaviour
{
	
    [SerializeField]
    private AbstractStepBehaviour[] _steps;
    private int _currentStepIndex = 0;

    public event EventHandler<EventArgs> Started;
    public event EventHandler<PresentationEndedEventArgs> Ended;

    public bool HasPlayed { get; private set; }

    public void StartPresentation()
    {
        // HasPlayed is set even when there are no steps; in that case neither Started nor any step
        // runs.
        this.HasPlayed = true;
        if (this.StepExists())
        {
            if (this.Started != null)
            {
                this.Started(this, EventArgs.Empty);
            }
            this.StartCurrentStep();
        }
    }

    public void Reset()
    {
        this.HasPlayed = false;
        this._currentStepIndex = 0;
        // Detaching from every step, not only the current one, removes the handlers whichever step
        // was in progress.
        foreach (var step in this._steps)
        {
            step.Ended -= HandleStepEnded;
            step.Cancelled -= HandleStepCancelled;
        }
    }

    private void StartCurrentStep()
    {
        var step = this.GetCurrentStep();
        step.Ended += HandleStepEnded;
        step.Cancelled += HandleStepCancelled;
        step.StartStep();
    }

    private bool StepExists()
    {
        // With 3 steps, indices 0 to 2 exist. After the third step ends, the index becomes 3 and
        // this returns false.
        return this._steps.Length > this._currentStepIndex;
    }

    private AbstractStepBehaviour GetCurrentStep()
    {
        return this._steps[this._currentStepIndex];
    }

    private void HandleStepEnded(object sender, EventArgs e)
    {
        // Handlers come off before the index moves on, because UnregisterStepHandlers looks up the
        // step by the current index.
        this.UnregisterStepHandlers();
        this.StartNextStep();
    }

    private void HandleStepCancelled(object sender, EventArgs e)
    {
        this.UnregisterStepHandlers();
        this.EndPresentation(true);
    }

    private void UnregisterStepHandlers()
    {
        var step = this.GetCurrentStep();
        step.Ended -= HandleStepEnded;
        step.Cancelled -= HandleStepCancelled;
    }

    private void StartNextStep()
    {
        this._currentStepIndex++;
        if (this.StepExists())
        {
            this.StartCurrentStep();
        }
        else
        {
            this.EndPresentation(false);
        }
    }

    private void EndPresentation(bool cancelled)
    {
        // The index is rewound before Ended fires, so a listener can restart this presentation
        // from step 0.
        this._currentStepIndex = 0;
        if (this.Ended != null)
        {
            this.Ended(this, new PresentationEndedEventArgs()
            {
                WasCancelled = cancelled
            });
        }
    }

    [Serializable]
    public sealed class PresentationEndedEventArgs : EventArgs
    {
        public bool WasCancelled {get; set;}
        public int EndCode {get; set;}
    }
}
