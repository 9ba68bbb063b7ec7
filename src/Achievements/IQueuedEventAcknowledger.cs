/*
 * Raises one event when a queued event has been acknowledged.
 */
using System;

namespace Achievements
{
    public interface IQueuedEventAcknowledger
    {
        event EventHandler<QueuedEventAcknowledgedEventArgs> QueuedEventAcknowledged;
    }
}
