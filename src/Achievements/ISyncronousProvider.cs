/*
 * Makes both provider lists settable and exposes the queued events list, from which
 * ClearQueuedEvent removes one entry at a time.
 */
using System.Collections.Generic;

namespace Achievements
{
    public interface ISyncronousProvider : IProvider
    {
        List<Achievement> Achievements { get; set; }
        List<EventEntity> EventEntities { get; set; }
        List<QueuedEvent> QueuedEvents { get; }
        void ClearQueuedEvent(QueuedEvent log);
    }
}
