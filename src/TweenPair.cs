/*
 * Sorts NGUI tweeners into an "in" set and an "out" set by their tween group number, and plays one
 * set or the other while remembering which ran last. Callers fill it with TryToAdd, then call
 * AnimateIn, AnimateOut or AnimateOutIfShown. IsAnimating stays true while either set is still
 * playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenPair
{
    public enum LastState
    {
        None,
        AnimateIn,
        AnimateOut
    }

    LastState m_lastState = LastState.None;
    int m_animateInGroup = 0;
    int m_animateOutGroup = 0;

    List<UITweener> m_animateInList = new List<UITweener>();
    List<UITweener> m_animateOutList = new List<UITweener>();

    public TweenPair(int animateInGroup, int animateOutGroup)
    {
        m_animateInGroup = animateInGroup;
        m_animateOutGroup = animateOutGroup;
    }

    /// <summary>
    /// If both group numbers are equal, one tweener goes into both lists. A tweener matching
    /// neither group is rejected and false is returned.
    /// </summary>
    public bool TryToAdd(UITweener tweener)
    {
        bool added = false;

        if (tweener.tweenGroup == m_animateInGroup)
        {
            m_animateInList.Add(tweener);
            added = true;
        }

        if (tweener.tweenGroup == m_animateOutGroup)
        {
            m_animateOutList.Add(tweener);
            added = true;
        }

        return added;
    }

    public void AnimateIn()
    {
        NGUIUtils.PlayList(m_animateInList);
        m_lastState = LastState.AnimateIn;
    }

    public void AnimateOut()
    {
        NGUIUtils.PlayList(m_animateOutList);
        m_lastState = LastState.AnimateOut;
    }

    public void AnimateOutIfShown()
    {
        if (m_lastState == LastState.AnimateIn)
        {
            AnimateOut();
        }
    }

    public bool IsAnimating()
    {
        return !NGUIUtils.ListFinishedAnimating(m_animateInList) || !NGUIUtils.ListFinishedAnimating(m_animateOutList);
    }
}
