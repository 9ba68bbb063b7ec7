using UnityEngine;

/// <summary>
/// Shows its object on connect and when firmware is reported good; nothing here hides it again.
/// </summary>
public class ShowIfConnectedBehaviour : MonoBehaviour
{
	[SerializeField]
	private ConnectionStateMonitorBehaviour _stateMonitor;

    /// <summary>
    /// If the firmware updater is set, after the device is connected the firmware update process
    /// will determine whether or not the update will continue.
    /// </summary>
    [SerializeField]
    FirmwareUpdaterBehaviour _firmwareUpdater;

    void Awake()
	{
		// The state monitor is used without a null check; the firmware updater is optional.
		_stateMonitor.RobotConnected += HandleRobotConnected;

		if(_firmwareUpdater != null)
		{
			_firmwareUpdater.FirmwareIsGood += HandleFirmwareIsGood;
		}
	}

	void OnDestroy()
	{
		if(_stateMonitor != null)
		{
			_stateMonitor.RobotConnected -= HandleRobotConnected;
		}

		if(_firmwareUpdater != null)
		{
			_firmwareUpdater.FirmwareIsGood -= HandleFirmwareIsGood;
		}
	}

    void HandleFirmwareIsGood(object sender, System.EventArgs e)
    {
        this.gameObject.SetActive(true);
    }

	void HandleRobotConnected (object sender, RobotConnectionEventArgs e)
	{
		this.gameObject.SetActive(true);
	}
}
