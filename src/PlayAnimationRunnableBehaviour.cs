/*
 * Each time it is run, restarts the assigned animation from its beginning.
 */
using UnityEngine;

public class PlayAnimationRunnableBehaviour : AbstractRunnableBehaviour {

    [SerializeField]
    private AfterEffectAnimation _animation;
	
    public override void Run ()
    {
        _animation.GoToAndPlay(0);
    }
}
