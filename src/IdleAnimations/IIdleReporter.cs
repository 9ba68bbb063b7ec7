/*
 * Reports idle periods starting and ending, and can be torn down with Destroy.
 */
using System;
namespace IdleAnimations
{
    public interface IIdleReporter
    {
        event EventHandler<EventArgs> IdleStarted;
        event EventHandler<EventArgs> IdleEnded;
        void Destroy();
    }
}
