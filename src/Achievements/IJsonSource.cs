/*
 * Holds achievement and progress data as raw JSON strings, readable and writable.
 */
namespace Achievements
{
    public interface IJsonSource
    {
        string AchievementsJson { get; set;}
        string ProgressJson { get; set;}
    }
}
