/*
 * Relays the end of the watched animation as a ReadyToDismiss event, sent with itself as sender
 * and a new ReadyToDismissEventArgs, when any handler is attached.
 */
using UnityEngine;
using System;

public class InstantiateDriveTutorialPrefabBehaviour : AbstractShowRootBehaviour<InstantiateDriveTutorialPrefabBehaviour> 
{
    [SerializeField] private NotifyWhenAnimationCompletesBehaviour _animationComplete;

    public event EventHandler<ReadyToDismissEventArgs> ReadyToDismiss;

    private void Awake()
    {
        _animationComplete.AnimationEnded += HandleAnimationEnded;
    }

    void HandleAnimationEnded (object sender, AnimationEventArgs e)
    {
        if( ReadyToDismiss != null )
        {
            ReadyToDismiss (this, new ReadyToDismissEventArgs());
        }
    }
}
