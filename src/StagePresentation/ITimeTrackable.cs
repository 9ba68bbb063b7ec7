/*
 * Exposes a current time and raises TimeUpdated as it changes.
 */
using System;

namespace StagePresentation
{
    public interface ITimeTrackable 
    {
        event EventHandler<TimeUpdatedEventArgs> TimeUpdated;
        float CurrentTime { get;}
    }
}
