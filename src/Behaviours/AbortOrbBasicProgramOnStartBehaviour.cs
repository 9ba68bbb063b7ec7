/*
 * On every enable, takes the first connected robot as an Ollie and asks its orbBasic control to
 * abort the running program. When the abort response arrives, the handler turns stabilization back
 * on, stops the robot and unsubscribes itself, so it reacts to one abort response per enable.
 */
using UnityEngine;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Responses;
using SpheroUnityPlugin.Internal.Control;

namespace Behaviours
{
	public class AbortOrbBasicProgramOnStartBehaviour : MonoBehaviour
	{
		private Ollie _ollie;
		private OrbBasicControl _orbBasicControl;

		private void OnEnable ()
		{
			RobotProvider provider = RobotProvider.Instance;
			if (provider != null && provider.ConnectedRobots.Count > 0)
			{
				_ollie = (Ollie) provider.ConnectedRobots [0];
				// Removing the handler before adding it keeps repeated enables from subscribing it
				// twice.
				_ollie.ReceivedResponse -= HandleRobotReceivedResponse;
				_ollie.ReceivedResponse += HandleRobotReceivedResponse;
				_orbBasicControl = _ollie.OrbBasicControl;
				if (_orbBasicControl != null)
				{
					_orbBasicControl.AbortProgram ();
				}
			}
		}

		private void HandleRobotReceivedResponse (IRobot robot, DeviceResponse response)
		{
			var abortResponse = response as AbortProgramResponse;
			if (abortResponse != null)
			{
				_ollie.DriveControl.Stabilization = true;
				_ollie.DriveControl.Stop ();
				_ollie.ReceivedResponse -= HandleRobotReceivedResponse;
			}
		}
	}
}
