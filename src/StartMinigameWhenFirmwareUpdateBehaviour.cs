/*
 * Subscribes in Awake and starts the driving minigame through the starter each time the firmware
 * updater reports an update has started.
 */
using UnityEngine;

public class StartMinigameWhenFirmwareUpdateBehaviour : MonoBehaviour
{

	[SerializeField]
	private FirmwareUpdaterBehaviour _firmwareUpdater;
	[SerializeField]
	private DrivingMinigameStarterBehaviour _starter;


	void Awake()
	{
		_firmwareUpdater.FirmwareUpdateStarted += HandleRobotFirmwareStartedUpdate;
	}

	void HandleRobotFirmwareStartedUpdate(object sender, System.EventArgs e)
	{
		_starter.StartGame();
	}

}
