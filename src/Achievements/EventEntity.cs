namespace Achievements
{
    public class EventEntity
    {
    }
}
