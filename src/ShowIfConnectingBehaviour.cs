using UnityEngine;
using Connection;

/// <summary>
/// Shows its game object when connecting starts and hides it when the robot disconnects or the
/// connection fails. The subscriptions are made only when a monitor is assigned.
/// </summary>
public class ShowIfConnectingBehaviour : MonoBehaviour
{
	[SerializeField]
	private ConnectionStateMonitorBehaviour _stateMonitor;

	// Use this for initialization
	void Awake ()
	{
		if (_stateMonitor != null)
		{
			_stateMonitor.RobotConnecting += HandleRobotConnecting;
			_stateMonitor.RobotDisconnected += HandleRobotDisconnected;
            _stateMonitor.RobotConnectionFailed += HandleRobotConnectionFailed;
		}
	}

    void HandleRobotConnectionFailed(object sender, RobotConnectionEventArgs e)
    {
        // Deactivating the object does not remove the subscriptions on the monitor, so a later
        // connecting event can still reactivate it.
        gameObject.SetActive(false);
    }

	void HandleRobotDisconnected(object sender, RobotConnectionEventArgs e)
	{
		gameObject.SetActive(false);
	}

	void HandleRobotConnecting (object sender, RobotConnectionEventArgs e)
	{
		gameObject.SetActive(true);
	}
}
