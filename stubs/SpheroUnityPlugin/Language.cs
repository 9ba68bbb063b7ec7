// Stand-in for the robot plugin: the Oval language control of the simulated robot.
using System;
using SpheroUnityPlugin.Internal;

namespace SpheroUnityPlugin.Language
{
	public delegate void OvalControlInitializedHandler(IRobot robot);

	public delegate void OvalNotificationReceivedDelegate(IRobot robot, float[] values);

	public delegate void OvalQueueEmptiedDelegate(IRobot robot);

	public delegate void OvalAckReceivedDelegate(IRobot robot);

	public delegate void OvmDidResetDelegate(IRobot robot);

	public delegate void OvalStashHashChangedDelegate(IRobot robot, uint newHash);

	public delegate void SynchronizeProgramsCompleteDelegate(IRobot robot);

	public interface IOvalControl
	{
		bool UseApiResponses { get; set; }

		bool EnableCompileReportOutput { get; set; }

		event OvalControlInitializedHandler Initialized;

		event OvalNotificationReceivedDelegate OvalNotificationReceived;

		event OvalQueueEmptiedDelegate OvalQueueEmptied;

		event OvalAckReceivedDelegate OvalAckReceived;

		event OvmDidResetDelegate OvmDidReset;

		event OvalStashHashChangedDelegate OvalStashHashChanged;

		event SynchronizeProgramsCompleteDelegate SynchronizeProgramsComplete;

		void Initialize();

		void ForceGlobalAllocationOnNextCompile();

		void SynchronizePrograms(int stashId, uint stashHash, string[] programs);

		void SendOval(string program);

		void SendOval(string[] programs);

		void ResetOvm();
	}

	public class OvalConstant
	{
	}

	/// <summary>
	/// Each Oval call the robot gets is printed, then acked after Ollie.ReplyDelay with a radio ack
	/// and OvalAckReceived, followed by its answer and, when no other call awaits its ack,
	/// OvalQueueEmptied. The robot keeps one program stash: SynchronizePrograms reloads it when the
	/// given hash is 0 or differs from the stash's, and then reports the new hash.
	/// </summary>
	public class OvalControl : IOvalControl
	{
		private readonly Ollie _robot;
		private int _awaitingAck;
		private uint _stashHash;

		internal OvalControl(Ollie robot)
		{
			_robot = robot;
		}

		public bool UseApiResponses { get; set; }

		public bool EnableCompileReportOutput { get; set; }

		public event OvalControlInitializedHandler Initialized;

		public event OvalNotificationReceivedDelegate OvalNotificationReceived;

		public event OvalQueueEmptiedDelegate OvalQueueEmptied;

		public event OvalAckReceivedDelegate OvalAckReceived;

		public event OvmDidResetDelegate OvmDidReset;

		public event OvalStashHashChangedDelegate OvalStashHashChanged;

		public event SynchronizeProgramsCompleteDelegate SynchronizeProgramsComplete;

		public void Initialize()
		{
			Send("initialize oval", delegate
			{
				if (Initialized != null)
				{
					Initialized(_robot);
				}
			});
		}

		/// <summary>
		/// Programs are not compiled here, so there is no allocation to force.
		/// </summary>
		public void ForceGlobalAllocationOnNextCompile()
		{
		}

		public void SynchronizePrograms(int stashId, uint stashHash, string[] programs)
		{
			bool reload = stashHash == 0 || stashHash != _stashHash;
			Send("synchronize programs stash " + stashId + " hash " + stashHash + (reload ? ": " + string.Join("\n", programs) : string.Empty), delegate
			{
				if (reload)
				{
					_stashHash = Hash(programs);
					if (OvalStashHashChanged != null)
					{
						OvalStashHashChanged(_robot, _stashHash);
					}
				}
				if (SynchronizeProgramsComplete != null)
				{
					SynchronizeProgramsComplete(_robot);
				}
			});
		}

		public void SendOval(string program)
		{
			Send(program, null);
		}

		public void SendOval(string[] programs)
		{
			Send(string.Join("\n", programs), null);
		}

		public void ResetOvm()
		{
			Send("reset ovm", delegate
			{
				if (OvmDidReset != null)
				{
					OvmDidReset(_robot);
				}
			});
		}

		internal void Notify(float[] values)
		{
			if (_robot.IsOnline && OvalNotificationReceived != null)
			{
				OvalNotificationReceived(_robot, values);
			}
		}

		private void Send(string command, Action answer)
		{
			if (_robot.Receive(command))
			{
				_awaitingAck++;
				SpheroBridgeBehaviour.Post(Ollie.ReplyDelay, delegate
				{
					_awaitingAck--;
					if (_robot.IsOnline)
					{
						_robot.SendRadioAck();
						if (OvalAckReceived != null)
						{
							OvalAckReceived(_robot);
						}
						if (answer != null)
						{
							answer();
						}
						if (_awaitingAck == 0 && OvalQueueEmptied != null)
						{
							OvalQueueEmptied(_robot);
						}
					}
				});
			}
		}

		/// <summary>
		/// FNV-1a over the programs' text; never 0, which asks for a reload.
		/// </summary>
		private static uint Hash(string[] programs)
		{
			uint hash = 2166136261;
			foreach (char c in string.Join("\n", programs))
			{
				hash = (hash ^ c) * 16777619;
			}
			return hash == 0 ? 1 : hash;
		}
	}
}
