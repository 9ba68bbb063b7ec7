/*
 * Exposes achievement and event-entity lists and a method for adding queued events.
 */
using System.Collections.Generic;

namespace Achievements
{
    public interface IProvider
    {
        List<Achievement> Achievements { get; }
        List<EventEntity> EventEntities { get; }
        void AddQueuedEvent(QueuedEvent log);
    }
}
