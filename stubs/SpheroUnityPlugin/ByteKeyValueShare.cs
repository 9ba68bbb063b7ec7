// Stand-in for the robot plugin: the two-phone byte key/value share, linked in process.
using System;
using SpheroUnityPlugin.ByteKeyValueShare;
using SpheroUnityPlugin.Internal;

namespace SpheroUnityPlugin.ByteKeyValueShare
{
	/// <summary>
	/// The central side sees Ready and NotConnected, the peripheral side Connected and Disconnected.
	/// </summary>
	public enum ConnectionState
	{
		NotConnected,
		Ready,
		Connected,
		Disconnected
	}

	public class ReceivedMessageEventArgs : EventArgs
	{
		public byte Key { get; set; }

		public byte[] Value { get; set; }
	}

	public class LinkStateChangedEventArgs : EventArgs
	{
		internal LinkStateChangedEventArgs(ConnectionState state)
		{
			State = state;
		}

		public ConnectionState State { get; private set; }
	}

	public interface ILinkManager
	{
		void SendMessage(byte key, byte[] value);
	}

	public interface ICentral
	{
		event EventHandler<LinkStateChangedEventArgs> CentralToPeripheralConnectionStateChanged;

		event EventHandler<ReceivedMessageEventArgs> CentralReceivedNotification;

		void StartDiscovery();

		void StopDiscovery();

		void DisconnectPeripheral();
	}

	public interface IPeripheral
	{
		event EventHandler<LinkStateChangedEventArgs> PeripheralToCentralConnectionStateChanged;

		event EventHandler<ReceivedMessageEventArgs> PeripheralReceivedData;

		void SendMessage(byte key, byte[] value);

		void StartAdvertising();

		void StopAdvertising();
	}
}

namespace SpheroUnityPlugin.Platform.ByteKeyValueShare
{
	/// <summary>
	/// The one Central and the one Peripheral of the process link on the next frame if the central
	/// is then discovering and the peripheral advertising; both sides hear of it. A disconnect the
	/// central asks for reaches the central at once and the peripheral on the next frame. A message
	/// one side sends while linked reaches the other on the next frame, in the order sent.
	/// </summary>
	internal static class Link
	{
		private static bool s_linked;

		internal static void Connect()
		{
			SpheroBridgeBehaviour.Post(0f, delegate
			{
				if (!s_linked && Central.Instance.Discovering && Peripheral.Instance.Advertising)
				{
					s_linked = true;
					Peripheral.Instance.ChangeState(ConnectionState.Connected);
					Central.Instance.ChangeState(ConnectionState.Ready);
				}
			});
		}

		internal static void Disconnect()
		{
			if (s_linked)
			{
				s_linked = false;
				Central.Instance.ChangeState(ConnectionState.NotConnected);
				SpheroBridgeBehaviour.Post(0f, delegate { Peripheral.Instance.ChangeState(ConnectionState.Disconnected); });
			}
		}

		internal static void Send(Action<ReceivedMessageEventArgs> receiver, byte key, byte[] value)
		{
			if (s_linked)
			{
				SpheroBridgeBehaviour.Post(0f, delegate { receiver(new ReceivedMessageEventArgs { Key = key, Value = value }); });
			}
		}

		internal static void Reset()
		{
			s_linked = false;
		}
	}

	public class Central : global::LazySingleton<Central>, ICentral, ILinkManager
	{
		internal bool Discovering { get; private set; }

		public event EventHandler<LinkStateChangedEventArgs> CentralToPeripheralConnectionStateChanged;

		public event EventHandler<ReceivedMessageEventArgs> CentralReceivedNotification;

		public void StartDiscovery()
		{
			Discovering = true;
			Link.Connect();
		}

		public void StopDiscovery()
		{
			Discovering = false;
		}

		public void DisconnectPeripheral()
		{
			Link.Disconnect();
		}

		public void SendMessage(byte key, byte[] value)
		{
			Link.Send(Peripheral.Instance.Receive, key, value);
		}

		internal void Receive(ReceivedMessageEventArgs message)
		{
			if (CentralReceivedNotification != null)
			{
				CentralReceivedNotification(this, message);
			}
		}

		internal void ChangeState(ConnectionState state)
		{
			if (CentralToPeripheralConnectionStateChanged != null)
			{
				CentralToPeripheralConnectionStateChanged(this, new LinkStateChangedEventArgs(state));
			}
		}
	}

	public class Peripheral : global::LazySingleton<Peripheral>, IPeripheral
	{
		internal bool Advertising { get; private set; }

		public event EventHandler<LinkStateChangedEventArgs> PeripheralToCentralConnectionStateChanged;

		public event EventHandler<ReceivedMessageEventArgs> PeripheralReceivedData;

		public void StartAdvertising()
		{
			Advertising = true;
			Link.Connect();
		}

		public void StopAdvertising()
		{
			Advertising = false;
		}

		public void SendMessage(byte key, byte[] value)
		{
			Link.Send(Central.Instance.Receive, key, value);
		}

		internal void Receive(ReceivedMessageEventArgs message)
		{
			if (PeripheralReceivedData != null)
			{
				PeripheralReceivedData(this, message);
			}
		}

		internal void ChangeState(ConnectionState state)
		{
			if (PeripheralToCentralConnectionStateChanged != null)
			{
				PeripheralToCentralConnectionStateChanged(this, new LinkStateChangedEventArgs(state));
			}
		}
	}
}
