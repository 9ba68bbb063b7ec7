namespace Achievements
{
    public class QueuedEvent
    {
    }
}
