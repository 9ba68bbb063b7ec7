/*
 * Timer started with an amount of time that exposes its remaining time, can be reset, and raises
 * Finished.
 */
using System;
namespace StagePresentation {    
    
    public interface ITimer {
        float RemainingTime { get; }
        void StartTimer(float amountOfTime);
        event EventHandler<EventArgs> Finished;
        void ResetTimer();
    }
}
