/*
 * On click, raises Clicked and then reports through the base monitor's OnReported, so both plain
 * event subscribers and report listeners are told.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(BoxCollider))]
public class SendEventOnClickBehaviour : StagePresentation.Behaviours.AbstractMonitorBehaviour
{
    #region Events

    public event EventHandler<EventArgs> Clicked;

    #endregion

    #region Monobehaviour

    private void OnClick()
    {
        if(Clicked != null)
        {
            Clicked(this, EventArgs.Empty);
        }
        OnReported(EventArgs.Empty);
    }

    #endregion
}
