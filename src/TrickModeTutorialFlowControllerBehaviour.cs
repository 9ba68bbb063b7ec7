/*
 * Drives the trick-mode tutorial after the aim and drive tutorial ends. After a configurable delay
 * it pauses driving and asks the player to turn the device to landscape. It then shows a
 * celebration, a trick pad introduction, three trick demos in turn and a summary animation, and
 * finally raises Ended. Each screen's end event triggers the next, and each instance field is null
 * while its screen is hidden. The movement controller arrives through the connection's Initialized
 * event; until then driving is neither paused nor resumed.
 */
using System;
using UnityEngine;
using Drive;
using Connection;
using System.Collections;

public class TrickModeTutorialFlowControllerBehaviour : MonoBehaviour
{
    [SerializeField] private ConnectionControlBehaviour _connectionControl;
    [SerializeField] private AimDriveTutorialControlBehaviour _aimDriveTutorial;

    [SerializeField] private ShowRootWithEventOnOrientationBehaviour _goToTrickModePrefab;
    [SerializeField] private ShowRootWithEventAfterAnimationBehaviour _celebrationPrefab;
    [SerializeField] private ShowRootWithEventAfterAnimationBehaviour _thisIsTrickPadPrefab;
    [SerializeField] private TrickDemoTutorialFlowControllerBehaviour _swipeLiftDemo;
    [SerializeField] private TrickDemoTutorialFlowControllerBehaviour _swipePressDemo;
    [SerializeField] private TrickDemoTutorialFlowControllerBehaviour _swipeMoveDemo;

    [SerializeField] private AbstractGestureRunnableBehvaiour[] _spinGestures;
    [SerializeField] private AfterEffectAnimation _summaryAnimation;
    [SerializeField] private UpdateSummaryLabelsBehaviour _summaryLabel;

    /// <summary>
    /// Waited through WaitForSeconds, so it runs in scaled time; with the default 60, the prompt
    /// opens a minute after the aim and drive tutorial ends.
    /// </summary>
    [Tooltip("This is the amount of time, in seconds, this will delay before starting the tutorial.")]
    [SerializeField] private float _delay = 60f;

    private ShowRootWithEventOnOrientationBehaviour _goToTrickModeInstance;
    private ShowRootWithEventAfterAnimationBehaviour _celebrationInstance;
    private ShowRootWithEventAfterAnimationBehaviour _thisIsTrickPadInstance;

    private MovementController _movementControl;

    public event EventHandler<EventArgs> Ended;

    private void Awake()
    {
        if(_connectionControl != null)
        {
            _connectionControl.Initialized += HandleMovementControllerAvailable;
        }

        if(_summaryAnimation != null)
        {
            // Subscribed here; SwipeMoveEnded removes it before adding it again, so the summary
            // handler is attached once.
            _summaryAnimation.AnimationEnded += HandleSummaryEnded;
        }

        if(_aimDriveTutorial != null)
        {
            _aimDriveTutorial.Ended += HandleAimDriveTutorialEnded;
        }

        InitializeDemoTutorials ();
    }

    /// <summary>
    /// Unlike the references in Awake, the three demos are used without null checks, so they must
    /// be assigned. All three share the spin gestures and chain lift, then press, then move.
    /// </summary>
    private void InitializeDemoTutorials()
    {
        _swipeLiftDemo.Ended += SwipeLiftEnded;
        _swipeLiftDemo.Gestures = _spinGestures;
        _swipePressDemo.Ended += SwipePressEnded;
        _swipePressDemo.Gestures = _spinGestures;
        _swipeMoveDemo.Ended += SwipeMoveEnded;
        _swipeMoveDemo.Gestures = _spinGestures;
    }

    void OnDestroy()
    {
        if(_aimDriveTutorial != null)
        {
            _aimDriveTutorial.Ended -= HandleAimDriveTutorialEnded;
        }
    }

    void HandleMovementControllerAvailable (object sender, ConnectionInitializedEventArgs e)
    {
        // Stored for later; without it the tutorial still runs, only skipping the drive pause and
        // resume.
        _movementControl = e.MovementController;
    }

    void HandleAimDriveTutorialEnded (object sender, EventArgs e)
    {
        Show ();
    }

    /// <summary>
    /// Each call starts its own delayed coroutine; the null check in ShowTutorial stops a second
    /// prompt from opening while one is still shown.
    /// </summary>
    public void Show()
    {
        StartCoroutine (ShowAfterDelay ());
    }

    IEnumerator ShowAfterDelay()
    {
        yield return new WaitForSeconds (_delay);
        ShowTutorial ();
    }

    void ShowTutorial()
    {
        // Driving is disabled and stopped so nothing drives while the player turns the device.
        if( _movementControl != null )
        {
            _movementControl.DriveEnabled = false;
            _movementControl.Stop ();
        }
        
        if (_goToTrickModeInstance == null)
        {
            _goToTrickModeInstance = _goToTrickModePrefab.Show ();
            // Either landscape orientation ends this step.
            _goToTrickModeInstance.SupportedOrientations = new[] { DeviceOrientation.LandscapeLeft, DeviceOrientation.LandscapeRight };
            _goToTrickModeInstance.OrientationChanged += HandleGoToEnded;
        }
    }

    void HandleGoToEnded (object sender, OrientationChangedEventArgs e)
    {
        if( _movementControl != null )
        {
            // Driving comes back as soon as the orientation changes, before the celebration
            // starts.
            _movementControl.DriveEnabled = true;
        }
            
        if( _goToTrickModeInstance != null )
        {
            DismissGoTo();
        }

        if( _celebrationInstance == null )
        {
            ShowCelebration(e);
        }
    }

    void DismissGoTo()
    {
        _goToTrickModeInstance.Dismiss ();
        _goToTrickModeInstance = null;
    }

    void ShowCelebration(OrientationChangedEventArgs e)
    {
        _celebrationInstance = _celebrationPrefab.Show ();
        _celebrationInstance.AnimationEnded += HandleCelebrationEnded;
    }

    void HandleCelebrationEnded (object sender, EventArgs e)
    {
        // DismissCelebration detaches its handler first, so this step runs once per celebration.
        if( _celebrationInstance != null )
        {
            DismissCelebration ();
        }

        if( _thisIsTrickPadInstance == null )
        {
            _thisIsTrickPadInstance = _thisIsTrickPadPrefab.Show ();
            _thisIsTrickPadInstance.AnimationEnded += HandleThisIsTrickPadAnimationEnded;
        }
    }

    void DismissCelebration()
    {
        _celebrationInstance.AnimationEnded -= HandleCelebrationEnded;
        _celebrationInstance.Dismiss ();
        _celebrationInstance = null;
    }

    void HandleThisIsTrickPadAnimationEnded (object sender, EventArgs e)
    {
        if( _thisIsTrickPadInstance != null )
        {            
            _thisIsTrickPadInstance.AnimationEnded -= HandleThisIsTrickPadAnimationEnded;
            _thisIsTrickPadInstance.Dismiss ();
            _thisIsTrickPadInstance = null;
        }

        // Starts the demo chain; each demo's Ended, wired in InitializeDemoTutorials, opens the
        // next.
        _swipeLiftDemo.ShowDemonstration ();
    }

    void SwipeLiftEnded (object sender, EventArgs e)
    {
        _swipePressDemo.ShowDemonstration ();
    }

    void SwipePressEnded(object sender, EventArgs e)
    {
        _swipeMoveDemo.ShowDemonstration ();
    }

    void SwipeMoveEnded(object sender, EventArgs e)
    {
        // The label is set before Play starts the summary.
        _summaryLabel.SetSummaryLabelText ("SUPER SPIN TRICK!");
        _summaryAnimation.AnimationEnded -= HandleSummaryEnded;
        _summaryAnimation.AnimationEnded += HandleSummaryEnded;
        _summaryAnimation.Play ();
    }

    void HandleSummaryEnded(object sender, AnimationEventArgs e)
    {
        if (_summaryAnimation != null)
        {
            // Removes the single subscription, so Ended is raised once per play.
            _summaryAnimation.AnimationEnded -= HandleSummaryEnded;
        }

        if (Ended != null)
        {
            Ended (this, EventArgs.Empty);
        }
    }
}
