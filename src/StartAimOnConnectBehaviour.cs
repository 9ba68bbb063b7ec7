/*
 * Puts the robot into aim mode as soon as the connection reports that its movement controller is
 * ready. InitialAimStarted is raised before MovementController.StartAim runs, so its subscribers
 * are called ahead of the controller's AimModeStarted.
 */
using UnityEngine;
using System;
using Connection;

public class StartAimOnConnectBehaviour : MonoBehaviour
{

    #region Events

    public event EventHandler<AimEventArgs> InitialAimStarted;

    #endregion

    #region Private

    [SerializeField] ConnectionControlBehaviour _connectionControl;

    #endregion

    #region Monobehaviour

    void Awake()
    {
        // _connectionControl must be assigned, since it is subscribed without a check.
        _connectionControl.Initialized += HandleMovementControllerAvailable;
    }

    void OnDestroy()
    {
        if(_connectionControl != null)
        {
            _connectionControl.Initialized -= HandleMovementControllerAvailable;
        }
    }

    #endregion

    #region Callbacks

    void HandleMovementControllerAvailable (object sender, ConnectionInitializedEventArgs e)
    {
        if(InitialAimStarted != null)
        {
            InitialAimStarted(this, new AimEventArgs());
        }

        e.MovementController.StartAim();
    }

    #endregion
}
