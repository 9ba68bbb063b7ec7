// Stand-in for the robot plugin: the robot's controls (drive, configuration and power, sensors, macros, orbBasic).
using System;
using SpheroUnityPlugin.AsyncMessages;
using SpheroUnityPlugin.Internal.Macros;
using SpheroUnityPlugin.Internal.OptionFlags;
using SpheroUnityPlugin.Internal.Power;
using SpheroUnityPlugin.Responses;
using SpheroUnityPlugin.Types;
using UnityEngine;

namespace SpheroUnityPlugin.Types
{
	public class FirmwareVersion
	{
		private readonly string _version;

		public FirmwareVersion(string version)
		{
			_version = version;
		}

		public override string ToString()
		{
			return _version;
		}
	}
}

namespace SpheroUnityPlugin.Internal.Power
{
	/// <summary>
	/// Charging is the default value.
	/// </summary>
	public enum BatteryState
	{
		Charging,
		Ok,
		Low,
		Critical,
		Unknown
	}

	public delegate void PowerStateUpdatedDelegate(IRobot robot, BatteryState previousState, BatteryState newState);
}

namespace SpheroUnityPlugin.Internal.OptionFlags
{
	public class OptionFlagBank
	{
		internal uint Flags { get; private set; }

		public void SetFlag(uint flag, bool value)
		{
			Flags = value ? Flags | flag : Flags & ~flag;
		}
	}
}

namespace SpheroUnityPlugin.Internal.Macros
{
	[Flags]
	public enum MacroFlags
	{
		MACRO_FLAG_IS_PRIORITY = 1,
		MACRO_FLAG_IS_TEST_MODE = 2
	}

	public class Macro
	{
		internal readonly byte[] Bytes;

		public Macro(byte[] bytes)
		{
			Bytes = bytes;
		}
	}
}

namespace SpheroUnityPlugin.DriveControls
{
	public class DriveControl : IDriveable
	{
		private readonly Ollie _robot;

		internal DriveControl(Ollie robot)
		{
			_robot = robot;
		}

		public bool Stabilization
		{
			// Drive commands are only printed as text through Ollie.Receive. Nothing is encoded or
			// sent over a radio, and while the robot is offline they are dropped with no error.
			set { _robot.Receive("stabilization " + (value ? "on" : "off")); }
		}

		public void Roll(int heading, float speed)
		{
			_robot.Receive("roll " + heading + " " + speed);
		}

		public void Roll(int heading, float speed, byte mode)
		{
			_robot.Receive("roll " + heading + " " + speed + " mode " + mode);
		}

		public void SetHeading(int heading)
		{
			_robot.Receive("set heading " + heading);
		}

		public void Stop()
		{
			_robot.Receive("stop");
		}
	}
}

namespace SpheroUnityPlugin.ThreeAxisAccelerometer
{
	public class SensorControl : IGyroNotifier
	{
		public event GyroLimitExceededDelegate GyroLimitExceeded;

		internal void ReportGyroLimitExceeded(IRobot robot, GyroLimitExceededMessage.GyroAxisLimitExceededMask axisMask)
		{
			if (GyroLimitExceeded != null)
			{
				GyroLimitExceeded(robot, axisMask);
			}
		}
	}
}

namespace SpheroUnityPlugin.Internal.Control
{
	/// <summary>
	/// Holds the robot's battery state (Ok at first), its persistent option flags and firmware
	/// version. Power state changes come from the host through SimulatedRobot.SetPowerState.
	/// </summary>
	public class ConfigurationControl : IPowerStateMonitor
	{
		private readonly Ollie _robot;

		internal ConfigurationControl(Ollie robot)
		{
			_robot = robot;
			PowerState = BatteryState.Ok;
			PreviousPowerState = BatteryState.Ok;
			CurrentPersistentOptionFlags = new OptionFlagBank();
		}

		public BatteryState PowerState { get; private set; }

		public BatteryState PreviousPowerState { get; private set; }

		public OptionFlagBank CurrentPersistentOptionFlags { get; private set; }

		public FirmwareVersion FirmwareVersion
		{
			get { return new FirmwareVersion(SimulatedRobot.FirmwareVersion); }
		}

		public event PowerStateUpdatedDelegate PowerStateUpdated;

		/// <summary>
		/// The end of a firmware update: the robot takes the version, unless it runs it already.
		/// </summary>
		public void UpdateFirmware(string version)
		{
			if (version != SimulatedRobot.FirmwareVersion && _robot.Receive("firmware " + version))
			{
				SimulatedRobot.FirmwareVersion = version;
			}
		}

		public void SavePersistentOptionFlags()
		{
			_robot.Receive("save option flags 0x" + CurrentPersistentOptionFlags.Flags.ToString("X8"));
		}

		public void GetL1Diagnostics()
		{
			if (_robot.Receive("get L1 diagnostics"))
			{
				string diagnostics = "Name: " + _robot.Name + "\nSerial number: " + _robot.SerialNumber + "\nFirmware: " + FirmwareVersion + "\nBattery: " + PowerState;
				SpheroBridgeBehaviour.Post(Ollie.ReplyDelay, delegate { _robot.SendAsyncMessage(new L1DiagnosticsMessage(diagnostics)); });
			}
		}

		internal void ChangePowerState(BatteryState newState)
		{
			PreviousPowerState = PowerState;
			PowerState = newState;
			if (_robot.IsOnline && PowerStateUpdated != null)
			{
				PowerStateUpdated(_robot, PreviousPowerState, PowerState);
			}
		}
	}

	public class MacroControl
	{
		private readonly Ollie _robot;

		internal MacroControl(Ollie robot)
		{
			_robot = robot;
		}

		public void SaveMacro(Macro macro, byte macroId, MacroFlags flags)
		{
			// The macro bytes are neither checked nor stored here. Only their count, the id and
			// the flags are printed.
			_robot.Receive("save macro " + macroId + " (" + macro.Bytes.Length + " bytes, " + flags + ")");
		}

		/// <summary>
		/// Whether the robot runs a macro; a disconnect ends it.
		/// </summary>
		internal bool Running { get; set; }

		/// <summary>
		/// The robot runs the macro until the host ends it with SimulatedRobot.EndMacro, or it is aborted.
		/// </summary>
		public void ExecuteMacro(byte macroId)
		{
			Running = _robot.Receive("execute macro " + macroId);
		}

		public void AbortMacro()
		{
			_robot.Receive("abort macro");
			Running = false;
		}
	}

	public class OrbBasicProgram
	{
		internal readonly string Text;

		public OrbBasicProgram(TextAsset program)
		{
			Text = program.text;
		}
	}

	public class OrbBasicControl
	{
		private readonly Ollie _robot;

		internal OrbBasicControl(Ollie robot)
		{
			_robot = robot;
		}

		public void AbortProgram()
		{
			if (_robot.Receive("abort orbBasic program"))
			{
				_robot.Respond(new AbortProgramResponse());
			}
		}

		public void EraseProgram()
		{
			if (_robot.Receive("erase orbBasic program"))
			{
				_robot.Respond(new EraseStorageResponse());
			}
		}

		/// <summary>
		/// The program's PRINT output comes from the host through SimulatedRobot.PrintOrbBasic.
		/// </summary>
		public void ExecuteProgram(OrbBasicProgram program)
		{
			// The whole program text is printed in one command, with its line breaks escaped by
			// Ollie.Receive. Nothing is compiled or uploaded, and no response follows.
			_robot.Receive("execute orbBasic program " + program.Text);
		}
	}
}
