/*
 * Forwards each Clicked event from the serialized click source as a ReplayTutorials event, with
 * this component as sender and empty arguments.
 */
using UnityEngine;
using System;

public class SendReplayTutorialEventOnClickBehaviour : MonoBehaviour
{
    [SerializeField]
    private SendEventOnClickBehaviour _onClickBehaviour;

    public event EventHandler<EventArgs> ReplayTutorials;

    private void Awake()
    {
        _onClickBehaviour.Clicked += HandleClicked;
    }

    private void HandleClicked(object sender, EventArgs e)
    {
        if (ReplayTutorials != null)
        {
            ReplayTutorials(this, EventArgs.Empty);
        }
    }
}
