/*
 * On click it asks the first connected robot for level-1 diagnostics. When the diagnostics message
 * arrives, it opens the Android email composer with that text as the body. Start picks the robot
 * and subscribes to its async messages. m_lock blocks further requests until the diagnostics reply
 * clears it.
 */
using Prime31;
using SpheroUnityPlugin.AsyncMessages;
using UnityEngine;

using Sphero = SpheroUnityPlugin.Ollie;

[RequireComponent(typeof(BoxCollider))]
public class SendDiagOnClick : MonoBehaviour
{
	private Sphero _ollie;

    private bool m_lock;

    private void Start()
    {
        var robots = SpheroUnityPlugin.RobotProvider.Instance;
        if (robots != null && robots.ConnectedRobots.Count > 0)
        {
            // Only the first connected robot is used, and it is cast to the aliased Ollie type.
            _ollie = (Sphero)SpheroUnityPlugin.RobotProvider.Instance.ConnectedRobots[0];
        }
        if (_ollie != null)
        {
            _ollie.ReceivedAsyncMessage += new SpheroUnityPlugin.ReceivedAsyncMessageHandler(Sphero_ReceivedAsyncMessage);
        }
    }

    private void Sphero_ReceivedAsyncMessage(SpheroUnityPlugin.IRobot robot, AsyncMessage message)
    {
        if (message is L1DiagnosticsMessage)
        {
            var l1DiagMessage = message as L1DiagnosticsMessage;
            // The reply clears the lock, so another click can request diagnostics again.
            m_lock = false;
            EtceteraAndroid.showEmailComposer("support@robot-helpdesk.example", "Diagnostic Information From " + _ollie.Identifier, l1DiagMessage.L1Diagnostics, false);
        }
    }
    
    private void OnClick()
	{
        if (!m_lock)
        {
            // The lock is set before the robot check.
            m_lock = true;

            if (_ollie != null)
            {
                _ollie.ConfigurationControl.GetL1Diagnostics();
                // Log to AnalyticsControl
                LazySingletonBehaviour<AnalyticsControl>.Instance.Log("SendDiagPressed", false);
            }
        }
	}

    private void HandleMailFinishedAction(string obj)
    {
        Debug.Log("L1Diag Mail Composer Finished w Result: " + obj);
    }
}
