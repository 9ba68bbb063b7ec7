// Stand-in for the robot plugin: the robot's async messages and command responses.
using System;
using System.Collections.Generic;

namespace SpheroUnityPlugin.AsyncMessages
{
	public class AsyncMessage
	{
		public enum AsyncId
		{
			Diagnostics
		}
	}

	/// <summary>
	/// Messages are made by the simulated robot, not parsed from bytes, so the registry is only kept.
	/// </summary>
	public static class AsyncMessageFactory
	{
		private static readonly Dictionary<AsyncMessage.AsyncId, Type> s_types = new Dictionary<AsyncMessage.AsyncId, Type>();

		public static void RegisterAsyncMessageType(AsyncMessage.AsyncId asyncId, Type type)
		{
			s_types[asyncId] = type;
		}
	}

	public class SleepDidOccurMessage : AsyncMessage
	{
	}

	public class MacroEmitMessage : AsyncMessage
	{
	}

	public class OrbBasicPrintMessageMessage : AsyncMessage
	{
	}

	public class L1DiagnosticsMessage : AsyncMessage
	{
		public L1DiagnosticsMessage(string diagnostics)
		{
			L1Diagnostics = diagnostics;
		}

		public string L1Diagnostics { get; private set; }
	}

	public class GyroLimitExceededMessage : AsyncMessage
	{
		[Flags]
		public enum GyroAxisLimitExceededMask
		{
			XPositive = 1,
			YPositive = 2,
			ZPositive = 4,
			XNegative = 8,
			YNegative = 16,
			ZNegative = 32
		}
	}
}

namespace SpheroUnityPlugin.Responses
{
	public class DeviceResponse
	{
	}

	public class AbortProgramResponse : DeviceResponse
	{
	}

	public class EraseStorageResponse : DeviceResponse
	{
	}
}
