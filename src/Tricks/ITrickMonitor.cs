/*
 * Raises events when a trick starts and when it occurs.
 */
using System;

namespace Tricks
{
    public interface ITrickMonitor
    {
        event EventHandler<TrickEventArgs> TrickStarted;
        event EventHandler<TrickEventArgs> TrickOccured;
    }
}
