/*
 * Declares a provider whose achievement and event-entity lists are requested by call and delivered
 * later through received or failed events.
 */
using System;

namespace Achievements
{
    public interface IAsyncProvider : IProvider, IQueuedEventAcknowledger
    {
        event EventHandler<AchievementsReceivedEventArgs> AchievementsReceived;
        event EventHandler<EventEntitiesReceivedEventArgs> EventEntitiesReceived;
        event EventHandler<RequestFailedEventArgs> RequestFailed;
        void RequestAchivementList();
        void RequestProgress();
    }
}
