/*
 * Starts and ends an idle animation as a pair of calls.
 */
namespace IdleAnimations
{
    public interface IIdleAnimator
    {
        void StartIdleAnimation();
        void EndIdleAnimation();
    }
}
