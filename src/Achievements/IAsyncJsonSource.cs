/*
 * Declares a JSON source whose achievement and progress text is requested by a call and delivered
 * later through events, with request failures reported through their own event.
 */
using System;
using Newtonsoft.Json;
namespace Achievements
{
    public interface IAsyncJsonSource : IJsonSource, IQueuedEventAcknowledger
    {
        event EventHandler<JsonIsAvailableEventArgs> AchievementJsonIsAvailable;
        event EventHandler<JsonIsAvailableEventArgs> ProgressJsonIsAvailable;
        event EventHandler<RequestFailedEventArgs> RequestFailed;
        void RequestAchievementJson();
        void RequestProgressJson();
        void AddQueuedEvent(QueuedEvent log);
    }
}
