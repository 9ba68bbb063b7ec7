using UnityEngine;
using Connection;

/// <summary>
/// Shows its object while disconnected and hides it once connecting starts.
/// </summary>
public class ShowIfSeekingBehaviour : MonoBehaviour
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
		}
	}

	void Start()
	{
		// With no monitor, as in Awake, nothing reports seeking, so the object is hidden.
		if(_stateMonitor != null && _stateMonitor.ConnectionState == ConnectionState.Seeking)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	void HandleRobotDisconnected(object sender, RobotConnectionEventArgs e)
	{
		gameObject.SetActive(true);
	}

	void HandleRobotConnecting (object sender, RobotConnectionEventArgs e)
	{
		gameObject.SetActive(false);
	}
}
