/*
 * Produces an integer score for a single trick.
 */
namespace Tricks {

    public interface ITrickScoreStrategy
    {
        int GetScore(Trick trick);
    }
}
