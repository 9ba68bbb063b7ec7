/*
 * Scores every trick as 1, whatever its contents.
 */
namespace Tricks
{
    public class TrickScoreStrategy : ITrickScoreStrategy
    {
        public int GetScore(Trick trick)
        {
            return 1;
        }
    }
}
