/*
 * Mirrors a movement controller's switch state onto an object's active state. Awake waits for the
 * connection's Initialized event, which supplies the controller. The handler then subscribes to
 * switch changes and applies the current switch value at once.
 */
using UnityEngine;

public class EnableObjectDuringSwitchBehaviour : MonoBehaviour
{

    [SerializeField]
    private ConnectionControlBehaviour _connection;
    private Drive.MovementController _movementControl;
    
    [SerializeField]
    private GameObject _objectToEnable;

    private void Awake()
    {
        _connection.Initialized += HandleMovementControllerAvailable;
    }

    private void OnDestroy()
    {
        // Unsubscribes only when a controller was actually received.
        if(_movementControl != null)
        {
            _movementControl.SwitchStateChanged -= HandleSwitchStateChanged;
        }
    }

    private void HandleMovementControllerAvailable(object sender, Connection.ConnectionInitializedEventArgs e)
    {
        _movementControl = e.MovementController;
        _movementControl.SwitchStateChanged += HandleSwitchStateChanged;

        _objectToEnable.SetActive(_movementControl.Switch);
    }

    /// <summary>
    /// Covers the case where initialization finished before Start; otherwise the object keeps its
    /// scene state until the event arrives.
    /// </summary>
    private void Start()
    {
        if(_movementControl != null)
        {
            _objectToEnable.SetActive(_movementControl.Switch);
        }
    }

    private void HandleSwitchStateChanged(object sender, Drive.SwitchStateChangedEventArgs e)
    {
        _objectToEnable.SetActive(e.IsSwitched);
    }
}
