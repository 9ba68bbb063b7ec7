/*
 * Runs one trick lesson in three screens. ShowDemonstration opens the demo; its animation end
 * opens the try-it screen with the current Gestures; the gesture end opens a celebration; and the
 * celebration's end raises Ended. Each step detaches its handler and dismisses its screen before
 * opening the next. A null instance field means that screen is hidden, so repeated calls or events
 * cannot open a second copy.
 */
using System;
using UnityEngine;

public class TrickDemoTutorialFlowControllerBehaviour : MonoBehaviour 
{
    [SerializeField] private ShowRootWithEventAfterAnimationBehaviour _demoRootPrefab;
    [SerializeField] private ShowRootWithGestureEventBehaviour _tryItRootPrefab;
    [SerializeField] private ShowRootWithEventAfterAnimationBehaviour _celebratePrefab;

    private ShowRootWithEventAfterAnimationBehaviour _demoRootInstance;
    private ShowRootWithGestureEventBehaviour _tryItRootInstance;
    private ShowRootWithEventAfterAnimationBehaviour _celebrateInstance;

    public event EventHandler<EventArgs> Ended;
    /// <summary>
    /// Read when the try-it screen opens, so it must be set before the demo animation ends; the
    /// array reference is passed on, not copied.
    /// </summary>
    public AbstractGestureRunnableBehvaiour[] Gestures { get; set; }

    public void ShowDemonstration()
    {
        // While the demo is on screen, a second call does nothing.
        if (_demoRootInstance == null)
        {
            _demoRootInstance = _demoRootPrefab.Show();
            _demoRootInstance.AnimationEnded += HandleAnimationEnded;
        }
    }

    void HandleAnimationEnded (object sender, EventArgs e)
    {
        if (_demoRootInstance != null)
        {
            _demoRootInstance.AnimationEnded -= HandleAnimationEnded;
            _demoRootInstance.Dismiss ();
            _demoRootInstance = null;
        }

        if( _tryItRootInstance == null )
        {
            _tryItRootInstance = _tryItRootPrefab.Show ();
            _tryItRootInstance.GestureEnded += HandleGestureEnded;
            _tryItRootInstance.Gestures = Gestures;
        }
    }
    void HandleGestureEnded (object sender, GestureBehaviourEventArgs e)
    {
        if (_tryItRootInstance != null)
        {
            _tryItRootInstance.GestureEnded -= HandleGestureEnded;
            _tryItRootInstance.Dismiss ();
            _tryItRootInstance = null;
        }

        if (_celebrateInstance == null)
        {
            _celebrateInstance = _celebratePrefab.Show ();
            _celebrateInstance.AnimationEnded += HandleCelebrationEnded;
        }
    }

    void HandleCelebrationEnded (object sender, EventArgs e)
    {
        if (_celebrateInstance != null)
        {
            _celebrateInstance.AnimationEnded -= HandleCelebrationEnded;
            _celebrateInstance.Dismiss ();
            _celebrateInstance = null;
        }

        if( Ended != null)
        {
            Ended (this, EventArgs.Empty);
        }
    }
}
