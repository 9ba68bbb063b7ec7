using SpheroUnityPlugin;
using UnityEngine;

/// <summary>
/// Stands in for the robot's radio acks; SendRadioAckEvent raises one, with no robot.
/// </summary>
public class LoggingAckReporterBehaviour : MonoBehaviour, IRadioAckNotifier
{
	public event RadioAckReceivedDelegate RadioAckReceived;

	public void SendRadioAckEvent()
	{
		DebugLogManager.Log("LoggingAckReporter+SendRadioAckEvent");
		if (RadioAckReceived != null)
		{
			RadioAckReceived(null);
		}
	}
}
