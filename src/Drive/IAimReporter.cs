/*
 * Reports the aiming lifecycle (start, end, pause and resume) as four events sharing
 * AimingEventArgs.
 */
using System;

namespace Drive
{
    public interface IAimReporter
    {
        event EventHandler<AimingEventArgs> AimStarting;
        event EventHandler<AimingEventArgs> AimEnded;
        event EventHandler<AimingEventArgs> AimPaused;
        event EventHandler<AimingEventArgs> AimResumed;
    }
}
