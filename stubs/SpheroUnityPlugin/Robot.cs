// Stand-in for the robot plugin: the robot interfaces and Ollie, the connected simulated robot.
using SpheroUnityPlugin.AsyncMessages;
using SpheroUnityPlugin.DriveControls;
using SpheroUnityPlugin.Internal;
using SpheroUnityPlugin.Internal.Control;
using SpheroUnityPlugin.Language;
using SpheroUnityPlugin.Responses;
using SpheroUnityPlugin.ThreeAxisAccelerometer;

namespace SpheroUnityPlugin
{
	public delegate void ReceivedAsyncMessageHandler(IRobot robot, AsyncMessage message);

	public delegate void ReceivedResponseDelegate(IRobot robot, DeviceResponse response);

	public delegate void RadioAckReceivedDelegate(IRobot robot);

	public delegate void GyroLimitExceededDelegate(IRobot robot, GyroLimitExceededMessage.GyroAxisLimitExceededMask axisMask);

	public interface IRobot
	{
		string Name { get; set; }

		string BluetoothAddress { get; }

		ConfigurationControl ConfigurationControl { get; }

		DriveControl DriveControl { get; }

		OrbBasicControl OrbBasicControl { get; }

		event ReceivedAsyncMessageHandler ReceivedAsyncMessage;

		void Disconnect();
	}

	public interface IDriveable
	{
		void Roll(int heading, float speed);

		void Roll(int heading, float speed, byte mode);

		void SetHeading(int heading);

		void Stop();
	}

	public interface ILEDHandler
	{
	}

	public interface IBackLEDHandler
	{
		void SetBackLED(float brightness);
	}

	public interface IGyroNotifier
	{
		event GyroLimitExceededDelegate GyroLimitExceeded;
	}

	public interface IPowerStateMonitor
	{
		Internal.Power.BatteryState PowerState { get; }

		Internal.Power.BatteryState PreviousPowerState { get; }

		event Internal.Power.PowerStateUpdatedDelegate PowerStateUpdated;
	}

	public interface IRadioAckNotifier
	{
		event RadioAckReceivedDelegate RadioAckReceived;
	}

	/// <summary>
	/// The simulated robot as the game holds it. While it is online it prints each command it gets
	/// to standard output, one line each, and answers the way a robot does; offline it gets nothing.
	/// Its name, addresses and firmware version are the host's settings in SimulatedRobot.
	/// </summary>
	public class Ollie : IRobot, ILEDHandler, IRadioAckNotifier
	{
		internal const float ReplyDelay = 0.2f;

		internal Ollie()
		{
			OvalControl = new OvalControl(this);
			MacroControl = new MacroControl(this);
			DriveControl = new DriveControl(this);
			ConfigurationControl = new ConfigurationControl(this);
			SensorControl = new SensorControl();
			OrbBasicControl = new OrbBasicControl(this);
			State = RobotState.Disconnected;
		}

		public string Name
		{
			get { return SimulatedRobot.Name; }
			set
			{
				if (Receive("set name " + value))
				{
					SimulatedRobot.Name = value;
				}
			}
		}

		public string BluetoothAddress
		{
			get { return SimulatedRobot.Address; }
		}

		public string SerialNumber
		{
			get { return SimulatedRobot.SerialNumber; }
		}

		public string Identifier
		{
			get { return SimulatedRobot.Address; }
		}

		public bool IsDarkside
		{
			get { return SimulatedRobot.IsDarkside; }
		}

		public bool IsOnline
		{
			get { return State == RobotState.Connected; }
		}

		public OvalControl OvalControl { get; private set; }

		public MacroControl MacroControl { get; private set; }

		public DriveControl DriveControl { get; private set; }

		public ConfigurationControl ConfigurationControl { get; private set; }

		public SensorControl SensorControl { get; private set; }

		public OrbBasicControl OrbBasicControl { get; private set; }

		internal RobotState State { get; set; }

		public event ReceivedAsyncMessageHandler ReceivedAsyncMessage;

		public event ReceivedResponseDelegate ReceivedResponse;

		public event RadioAckReceivedDelegate RadioAckReceived;

		public void Sleep()
		{
			if (Receive("sleep"))
			{
				SpheroBridgeBehaviour.Post(ReplyDelay, GoToSleep);
			}
		}

		public void Disconnect()
		{
			if (IsOnline)
			{
				SpheroBridgeBehaviour.Post(0f, delegate { Drop(RobotState.Disconnected); });
			}
		}

		/// <summary>
		/// Prints a command the robot gets; false when the robot is offline and gets nothing.
		/// </summary>
		internal bool Receive(string command)
		{
			if (IsOnline)
			{
				// Each command is written to standard output rather than sent to a device.
				// Carriage returns are removed and newlines are shown as \n, so every command
				// stays on one output line.
				System.Console.WriteLine("robot <- " + command.Replace("\r", string.Empty).Replace("\n", "\\n"));
			}
			return IsOnline;
		}

		internal void Respond(DeviceResponse response)
		{
			SpheroBridgeBehaviour.Post(ReplyDelay, delegate
			{
				if (IsOnline && ReceivedResponse != null)
				{
					ReceivedResponse(this, response);
				}
			});
		}

		internal void SendAsyncMessage(AsyncMessage message)
		{
			if (IsOnline && ReceivedAsyncMessage != null)
			{
				ReceivedAsyncMessage(this, message);
			}
		}

		internal void SendRadioAck()
		{
			if (RadioAckReceived != null)
			{
				RadioAckReceived(this);
			}
		}

		internal void GoToSleep()
		{
			if (IsOnline)
			{
				SendAsyncMessage(new SleepDidOccurMessage());
				Drop(RobotState.Disconnected);
			}
		}

		internal void Drop(RobotState state)
		{
			if (IsOnline)
			{
				MacroControl.Running = false;
				RobotProvider.Instance.ChangeState(this, state);
			}
		}
	}
}
