/*
 * On enable, erases the orbBasic storage of the first connected robot. When the erase response
 * arrives, it builds a program from the text asset and executes it, so erase must come before
 * execute. When the robot sends an orbBasic print message, OrbBasicProgramPrintedMessage is raised
 * and the response handler is removed, so later erase responses start nothing. The async message
 * handler stays subscribed until OnDestroy.
 */
using System;
using UnityEngine;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Responses;
using SpheroUnityPlugin.AsyncMessages;
using SpheroUnityPlugin.Language;
using SpheroUnityPlugin.Internal.Control;

namespace Behaviours
{
	public class ExecuteOrbBasicProgramOnEnableBehaviour : MonoBehaviour
	{
		[SerializeField]
		private TextAsset _program;
		private OrbBasicControl _orbBasicControl;
		private Ollie _ollie;

		public event EventHandler<EventArgs> OrbBasicProgramPrintedMessage;

		private void OnEnable ()
		{
			RobotProvider provider = RobotProvider.Instance;
			if (provider != null && provider.ConnectedRobots.Count > 0)
			{
				_ollie = (Ollie) provider.ConnectedRobots [0];
				// Removing both handlers before adding them keeps repeated enables from
				// subscribing them twice.
				_ollie.ReceivedAsyncMessage -= Ollie_ReceivedAsyncMessage;
				_ollie.ReceivedResponse -= Ollie_ReceivedResponse;
				_ollie.ReceivedAsyncMessage += Ollie_ReceivedAsyncMessage;
				_ollie.ReceivedResponse += Ollie_ReceivedResponse;
				_orbBasicControl = _ollie.OrbBasicControl;
				if (_orbBasicControl != null)
				{
					_orbBasicControl.EraseProgram ();
				}
			}
		}

		private void Ollie_ReceivedResponse (IRobot robot, DeviceResponse response)
		{
			var eraseResponse = response as EraseStorageResponse;
			if (eraseResponse != null)
			{
				// Every erase response that arrives while the handler is subscribed starts the
				// program again.
				ExecuteProgram ();
			}
		}

		private void Ollie_ReceivedAsyncMessage (IRobot robot, AsyncMessage message)
		{
			EvaluateAsyncNotification (message);
		}

		private void ExecuteProgram ()
		{
			// The program is rebuilt from the text asset on each call.
			OrbBasicProgram program = new OrbBasicProgram (_program);
			_orbBasicControl.ExecuteProgram (program);
		}

		private void EvaluateAsyncNotification (AsyncMessage message)
		{
			var messageMessage = message as OrbBasicPrintMessageMessage;
			if (messageMessage != null)
			{
				SendOrbBasicProgramPrintedMessageEvent ();
				// A later OnEnable subscribes the response handler again and repeats the erase and
				// execute cycle.
				_ollie.ReceivedResponse -= Ollie_ReceivedResponse;
			}
		}

		private void SendOrbBasicProgramPrintedMessageEvent ()
		{
			if (OrbBasicProgramPrintedMessage != null)
			{
				OrbBasicProgramPrintedMessage (this, EventArgs.Empty);
			}
		}

		private void OnDestroy ()
		{
			if (_ollie != null)
			{
				_ollie.ReceivedResponse -= Ollie_ReceivedResponse;
				_ollie.ReceivedAsyncMessage -= Ollie_ReceivedAsyncMessage;
			}
		}
	}
}
