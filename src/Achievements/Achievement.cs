namespace Achievements
{
    public class Achievement
    {
    }
}
