/*
 * Extends the JSON source with a third writable string for queued events.
 */
namespace Achievements
{
    public interface ILocalJsonSource : IJsonSource
    {
        string QueuedEventsJson { get; set; }
    }
}
