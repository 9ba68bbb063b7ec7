/*
 * Show-root behaviour that turns clicks on two buttons into dismissal signals. The required done
 * button raises ReadyToDismiss and the optional cancel button raises ReadyToCancel, each with this
 * component as sender.
 */
using System;
using UnityEngine;

public class ShowRootWithClickDismissBehaviour : AbstractShowRootBehaviour<ShowRootWithClickDismissBehaviour>
{
    #region Events

    public event EventHandler<EventArgs> ReadyToDismiss;
    public event EventHandler<EventArgs> ReadyToCancel;
    public event EventHandler<EventArgs> MonitorReported;

    #endregion

    #region Private members

    [Tooltip("The SendEventOnClickBehaviour that will signify that this root is done. Required.")]
    [SerializeField] private SendEventOnClickBehaviour _doneClickBehaviour;

    [Tooltip("The SendEventOnClickBehaviour that will signify that this root has been cancelled. Optional.")]
    [SerializeField] private SendEventOnClickBehaviour _cancelOnClickBehaviour;

    #endregion


    #region Monobehaviour

    void Awake()
    {
        // The done button is subscribed without a check and so must be assigned; the cancel button
        // is subscribed only when present.
        _doneClickBehaviour.Clicked += HandleClicked;
        if(_cancelOnClickBehaviour != null)
        {
            _cancelOnClickBehaviour.Clicked += HandleCancelClicked;
        }
    }

    void OnDestroy()
    {
        if(_doneClickBehaviour != null)
        {
            _doneClickBehaviour.Clicked -= HandleClicked;
        }
    }

    #endregion

    #region Callbacks 

    /// <summary>
    /// Forwards the click with this component as sender rather than the button.
    /// </summary>
    void HandleClicked(object sender, EventArgs e)
    {
        if(ReadyToDismiss != null)
        {
            ReadyToDismiss(this, EventArgs.Empty);
        }
    }

    void HandleCancelClicked (object sender, EventArgs e)
    {
        if(ReadyToCancel != null)
        {
            ReadyToCancel(this, EventArgs.Empty);
        }
    }

    #endregion
}
