/*
 * Relays the tap-to-dismiss notice of its NotifyReadyToDismissOnTapBehaviour as its own
 * ReadyToDismiss event, with itself as sender.
 */
using UnityEngine;

public class InstantiateAimTutorialPrefabBehaviour : AbstractShowRootBehaviour<InstantiateAimTutorialPrefabBehaviour> 
{
    [SerializeField] private NotifyReadyToDismissOnTapBehaviour _readyToDismiss;

    public event System.EventHandler<ReadyToDismissEventArgs> ReadyToDismiss;

    private void Awake()
    {
        _readyToDismiss.ReadyToDismiss += HandleReadyToDismiss;
    }

    private void HandleReadyToDismiss (object sender, ReadyToDismissEventArgs e) 
    {
        if( ReadyToDismiss != null)
        {
            // Handlers receive null event args from this relay.
            ReadyToDismiss (this, null);
        }
    }
}
