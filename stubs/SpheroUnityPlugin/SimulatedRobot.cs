// Stand-in for the robot plugin: the host's and the tests' handle on the one simulated robot.
using SpheroUnityPlugin.AsyncMessages;
using SpheroUnityPlugin.Internal;
using SpheroUnityPlugin.Internal.Power;

namespace SpheroUnityPlugin
{
	/// <summary>
	/// The simulated robot's settings, the phone's Bluetooth state, and what a robot sends on its
	/// own. What a robot sends reaches the game only while the robot is connected.
	/// </summary>
	public static class SimulatedRobot
	{
		private static bool s_failNextConnection;

		static SimulatedRobot()
		{
			SetDefaults();
		}

		public static string Name { get; set; }

		public static string SerialNumber { get; set; }

		/// <summary>
		/// The Bluetooth address, which is also the robot's identifier.
		/// </summary>
		public static string Address { get; set; }

		public static string FirmwareVersion { get; set; }

		public static bool IsDarkside { get; set; }

		/// <summary>
		/// The reading discovery reports while the robot advertises, wavering by a unit around it.
		/// </summary>
		public static int SignalStrength { get; set; }

		/// <summary>
		/// The phone's Bluetooth; while it is not Powered_On discovery finds nothing.
		/// </summary>
		public static BluetoothState BluetoothState { get; set; }

		public static Ollie Robot { get; private set; }

		/// <summary>
		/// A fresh robot with the default settings, a fresh RobotProvider and no data share link;
		/// pending replies are dropped.
		/// </summary>
		public static void Reset()
		{
			SetDefaults();
			SpheroBridgeBehaviour.StopAll();
			RobotProvider.Reset();
			Platform.ByteKeyValueShare.Link.Reset();
			global::LazySingleton<Platform.ByteKeyValueShare.Central>.Destroy();
			global::LazySingleton<Platform.ByteKeyValueShare.Peripheral>.Destroy();
		}

		private static void SetDefaults()
		{
			Name = "Robot-0A01";
			SerialNumber = "0A:00:00:00:0A:01";
			Address = "0A:00:00:00:0A:01";
			FirmwareVersion = "1.0";
			IsDarkside = false;
			SignalStrength = 60;
			BluetoothState = BluetoothState.Powered_On;
			Robot = new Ollie();
			s_failNextConnection = false;
		}

		public static void SendOvalNotification(params float[] values)
		{
			Robot.OvalControl.Notify(values);
		}

		public static void SetPowerState(BatteryState state)
		{
			Robot.ConfigurationControl.ChangePowerState(state);
		}

		public static void ExceedGyroLimit(GyroLimitExceededMessage.GyroAxisLimitExceededMask axisMask)
		{
			if (Robot.IsOnline)
			{
				Robot.SendAsyncMessage(new GyroLimitExceededMessage());
				Robot.SensorControl.ReportGyroLimitExceeded(Robot, axisMask);
			}
		}

		/// <summary>
		/// The robot falls asleep: it sends SleepDidOccurMessage, then disconnects.
		/// </summary>
		public static void Sleep()
		{
			Robot.GoToSleep();
		}

		/// <summary>
		/// The macro the robot runs ends: it sends the macro-end message. With no macro running, nothing.
		/// </summary>
		public static void EndMacro()
		{
			if (Robot.MacroControl.Running)
			{
				Robot.MacroControl.Running = false;
				Robot.SendAsyncMessage(new MacroEmitMessage());
			}
		}

		public static void PrintOrbBasic()
		{
			Robot.SendAsyncMessage(new OrbBasicPrintMessageMessage());
		}

		public static void SendSignalStrength(int signalStrength)
		{
			RobotProvider.Instance.SendSignalStrength(Robot, signalStrength);
		}

		/// <summary>
		/// The next connection attempt ends in Failed; discovery goes on and tries again.
		/// </summary>
		public static void FailConnection()
		{
			s_failNextConnection = true;
		}

		public static void Lose()
		{
			Robot.Drop(RobotState.ConnectionLost);
		}

		internal static bool TakeConnectionFailure()
		{
			bool fail = s_failNextConnection;
			s_failNextConnection = false;
			return fail;
		}
	}
}
