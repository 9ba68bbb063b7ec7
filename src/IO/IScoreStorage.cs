/*
 * Saves and reads back high and total scores, and can reset the high score.
 */
namespace IO
{
    public interface IScoreStorage
    {
        void SaveHighScore(int highScore);
        void SaveTotalScore(int totalScore);
        int GetTotalScore();
        int GetHighScore();
        void ResetHighScore();
    }
}
