/*
 * Runs the first-connection tutorial pair. When the connection flow reports its sequence complete,
 * the aim tutorial is shown. When its animation ends, it is dismissed and the drive tutorial is
 * shown. When that animation ends, the drive tutorial is dismissed too and Ended is raised. Each
 * instance field is null while its tutorial is off screen, and the null checks keep a repeated
 * event from opening a second copy. Start resets tutorials in the settings controller.
 */
using System;
using UnityEngine;

public class AimDriveTutorialControlBehaviour : MonoBehaviour 
{
    [SerializeField] private ConnectionFlowBehaviour _connectionFlow;

    [SerializeField] private ShowRootWithEventAfterAnimationBehaviour _aimTutorialPrefab;
    [SerializeField] private ShowRootWithEventAfterAnimationBehaviour _driveTutorialPrefab;
    private ShowRootWithEventAfterAnimationBehaviour _aimTutorialInstance;
    private ShowRootWithEventAfterAnimationBehaviour _driveTutorialInstance;

    private SettingsController _settingsController;

    public event EventHandler<EventArgs> Ended;

    void Awake()
    {
        // Fetched in Awake so it is ready when Start calls ResetTutorials.
        _settingsController = LazySingletonBehaviour<SettingsController>.Instance;
        _connectionFlow.ConnectionSequenceCompleted += HandleConnectionSequenceCompleted;
    }

    void Start()
    {
        _settingsController.ResetTutorials();
    }

    void HandleConnectionSequenceCompleted (object sender, EventArgs e)
    {
        if (_aimTutorialInstance == null)
        {
            _aimTutorialInstance = _aimTutorialPrefab.Show();
            _aimTutorialInstance.AnimationEnded += AimTutorialCanBeDismissed;
        }
    }

    void  AimTutorialCanBeDismissed (object sender, EventArgs e)
    {
        if (_aimTutorialInstance != null)
        {
            _aimTutorialInstance.Dismiss ();
            _aimTutorialInstance = null;
        }

        if( _driveTutorialInstance == null )
        {
            _driveTutorialInstance = _driveTutorialPrefab.Show ();
            _driveTutorialInstance.AnimationEnded += DriveTutorialCanBeDismissed;
        }
    }
    void DriveTutorialCanBeDismissed (object sender, EventArgs e)
    {
        if ( _driveTutorialInstance != null )
        {
            _driveTutorialInstance.Dismiss ();
            _driveTutorialInstance = null;
        }

        if( Ended != null)
        {
            Ended (this, EventArgs.Empty);
        }
    }
}
