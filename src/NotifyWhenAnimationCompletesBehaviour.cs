/*
 * Re-raises the end event of the required sibling animation component with this component as
 * sender and the same event args.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(AfterEffectAnimation))]
public class NotifyWhenAnimationCompletesBehaviour : MonoBehaviour
{
    #region Events

    public event EventHandler<AnimationEventArgs> AnimationEnded;

    #endregion

    #region Private

    private AfterEffectAnimation _animation;

    #endregion

    #region Monobehaviour

    void Awake()
    {
        // RequireComponent guarantees the animation component is present, so this lookup succeeds
        // in Awake.
        _animation = this.GetComponent<AfterEffectAnimation>();
        _animation.AnimationEnded += HandleAnimationEnded;
    }

    #endregion

    void HandleAnimationEnded(object sender, AnimationEventArgs e)
    {
        if(AnimationEnded != null)
        {
            AnimationEnded(this, e);
        }
    }
}
