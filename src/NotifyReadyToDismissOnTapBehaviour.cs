using UnityEngine;


/// <summary>
/// Raises ReadyToDismiss, with this component as sender, when OnPress is called with pressed set to
/// true. Release calls raise nothing.
/// </summary>
public class NotifyReadyToDismissOnTapBehaviour : MonoBehaviour 
{
	public event System.EventHandler<ReadyToDismissEventArgs> ReadyToDismiss;

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (ReadyToDismiss != null)
            {
                ReadyToDismiss(this, new ReadyToDismissEventArgs());
            }
        }
    }
}

[System.Serializable]
public class ReadyToDismissEventArgs : System.EventArgs
{
	
}
