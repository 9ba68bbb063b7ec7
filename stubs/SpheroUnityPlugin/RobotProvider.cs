// Stand-in for the robot plugin: finding and connecting the one simulated robot, and the phone's Bluetooth state.
using System;
using System.Collections;
using System.Collections.Generic;
using SpheroUnityPlugin.Internal;
using UnityEngine;

namespace SpheroUnityPlugin
{
	public enum RobotState
	{
		Failed,
		Connecting,
		Connected,
		ConnectionLost,
		Disconnected
	}

	public enum RadioDescriptorIdentifier
	{
		BLE_NO_USER_PROMPT
	}

	public enum DiscoveryProtocol
	{
		BLE
	}

	public enum BluetoothState
	{
		Unknown,
		Resetting,
		Unsupported,
		Unauthorized,
		Powered_Off,
		Powered_On
	}

	public delegate void RobotChangedStateDelegate(IRobot robot, RobotState previousState, RobotState newState);

	public delegate void RobotSignalStrengthUpdatedDelegate(IRobot robot, int signalStrength);

	/// <summary>
	/// Discovery runs on the bridge's frame loop, one step each StepDelay seconds: Connecting, then
	/// Connected (the robot is in ConnectedRobots first) or Failed, on every third step. Each step
	/// reports the signal of the advertising robot (not connected, not connecting), wavering by a
	/// unit around SimulatedRobot.SignalStrength from one report to the next.
	/// Discovery stops once the robot is connected; after a failure it goes on and tries again, and
	/// after a lost connection it starts again (a Disconnect or a sleep leaves it stopped).
	/// </summary>
	public class RobotProvider
	{
		internal const float StepDelay = 0.5f;

		private static readonly int[] Waver = { 0, 1, 0, -1 };

		private static RobotProvider s_instance;

		private readonly List<IRobot> _connectedRobots = new List<IRobot>();
		private bool _discovering;
		private int _discoveryRun;
		private int _signalReports;

		public static RobotProvider Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new RobotProvider();
				}
				return s_instance;
			}
		}

		public List<IRobot> ConnectedRobots
		{
			get { return _connectedRobots; }
		}

		public event RobotChangedStateDelegate RobotChangedState;

		public event RobotSignalStrengthUpdatedDelegate RobotSignalStrengthUpdated;

		/// <summary>
		/// There is one simulated radio, so the descriptor selects nothing.
		/// </summary>
		public void SetRadioDescriptor(RadioDescriptorIdentifier identifier)
		{
		}

		/// <summary>
		/// Starts discovery over, from the signal report.
		/// </summary>
		public void StartDiscovery(DiscoveryProtocol protocol)
		{
			_discovering = true;
			SpheroBridgeBehaviour.Run(Discover(++_discoveryRun));
		}

		public void StopDiscovery(DiscoveryProtocol protocol)
		{
			_discovering = false;
		}

		/// <summary>
		/// Each connected robot is put to sleep: it sends SleepDidOccurMessage, then disconnects.
		/// </summary>
		public void DisconnectRobots()
		{
			foreach (Ollie robot in _connectedRobots.ToArray())
			{
				robot.Sleep();
			}
		}

		internal static void Reset()
		{
			s_instance = null;
		}

		internal void SendSignalStrength(IRobot robot, int signalStrength)
		{
			if (RobotSignalStrengthUpdated != null)
			{
				RobotSignalStrengthUpdated(robot, signalStrength);
			}
		}

		/// <summary>
		/// ConnectedRobots holds the robot while it is connected, and is updated before listeners hear
		/// of the new state.
		/// </summary>
		internal void ChangeState(Ollie robot, RobotState newState)
		{
			RobotState previousState = robot.State;
			robot.State = newState;
			if (newState == RobotState.Connected)
			{
				_connectedRobots.Add(robot);
			}
			else
			{
				_connectedRobots.Remove(robot);
			}
			if (newState == RobotState.ConnectionLost)
			{
				StartDiscovery(DiscoveryProtocol.BLE);
			}
			if (RobotChangedState != null)
			{
				RobotChangedState(robot, previousState, newState);
			}
		}

		private IEnumerator Discover(int run)
		{
			int step = 0;
			while (true)
			{
				yield return new WaitForSeconds(StepDelay);
				if (!_discovering || run != _discoveryRun)
				{
					yield break;
				}
				Ollie robot = SimulatedRobot.Robot;
				// A connected robot does not advertise, and nothing is found while the phone's
				// Bluetooth is off.
				if (robot.IsOnline || SimulatedRobot.BluetoothState != BluetoothState.Powered_On)
				{
					continue;
				}
				if (robot.State != RobotState.Connecting)
				{
					SendSignalStrength(robot, SimulatedRobot.SignalStrength + Waver[_signalReports++ % Waver.Length]);
				}
				if (step == 1)
				{
					ChangeState(robot, RobotState.Connecting);
				}
				else if (step == 2)
				{
					if (SimulatedRobot.TakeConnectionFailure())
					{
						ChangeState(robot, RobotState.Failed);
					}
					else
					{
						_discovering = false;
						ChangeState(robot, RobotState.Connected);
					}
				}
				step = (step + 1) % 3;
			}
		}
	}

	/// <summary>
	/// Answers each request on the next frame with the state the host set in SimulatedRobot.
	/// </summary>
	public static class BluetoothStateMonitor
	{
		public static event Action<BluetoothState> BluetoothStateReceived;

		public static void RequestBluetoothState()
		{
			SpheroBridgeBehaviour.Post(0f, delegate
			{
				if (BluetoothStateReceived != null)
				{
					BluetoothStateReceived(SimulatedRobot.BluetoothState);
				}
			});
		}
	}
}
