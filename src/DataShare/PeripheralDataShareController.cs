/*
 * Wraps a peripheral link to a central. The constructor subscribes to the peripheral's link-state
 * and received-data events, and Dispose removes those subscriptions and drops the peripheral. A
 * Connected state raises DataSharingEnabled with this object as the shareable, a Disconnected
 * state raises DataSharingDisabled, and incoming data is raised again as ReceivedData with this
 * object as sender. Sending goes through the two broadcast methods, which do nothing after
 * Dispose.
 */
using System;
using SpheroUnityPlugin.ByteKeyValueShare;

namespace DataShare
{
	public class PeripheralDataShareController : IDataShareable,
		IDataShareConnectionReporter,
		IPeripheralToCentralListener,
		IDisposable
	{
		public PeripheralDataShareController (IPeripheral peripheral)
		{
			_peripheralManager = peripheral;
			// The peripheral must not be null, because subscribing dereferences it.
			InitializeStateListener ();
		}

		public event EventHandler<DataSharingEventArgs> DataSharingEnabled;
		public event EventHandler<EventArgs> DataSharingDisabled;
		public event EventHandler<ReceivedMessageEventArgs> ReceivedData;

		public void BroadcastToCentral (byte key, byte[] value)
		{
			if (_peripheralManager != null)
			{
				_peripheralManager.SendMessage (key, value);
			}
		}

		public void BroadcastPermissionResponse (bool acceptRequest)
		{
			// The response is a single byte: 1 accepts the request, 0 rejects it.
			byte[] message = { (acceptRequest ? (byte) 1 : (byte) 0) };
			if (_peripheralManager != null)
			{
				_peripheralManager.SendMessage ((byte)ByteMessageKeys.PermissionResponse, message);
			}
			// A rejection raises DataSharingDisabled at once, without waiting for a change in link
			// state.
			if (!acceptRequest && DataSharingDisabled != null)
			{
				DataSharingDisabled (this, EventArgs.Empty);
			}
		}

		private void InitializeStateListener ()
		{
			_peripheralManager.PeripheralToCentralConnectionStateChanged +=
				HandlePeripheralToCentralConnectionStateChanged;
			_peripheralManager.PeripheralReceivedData += HandlePeripheralReceivedData;
		}

		private void HandlePeripheralReceivedData (object sender, ReceivedMessageEventArgs e)
		{
			if (ReceivedData != null)
			{
				ReceivedData (this, e);
			}
		}

		private void HandlePeripheralToCentralConnectionStateChanged (object sender,
		                                                              LinkStateChangedEventArgs e)
		{
			// Link states other than Connected and Disconnected raise no event.
			if (e.State == ConnectionState.Connected && DataSharingEnabled != null)
			{
				DataSharingEnabled (this, new DataSharingEventArgs {DataShareable = this});
			}
			if (e.State == ConnectionState.Disconnected && DataSharingDisabled != null)
			{
				DataSharingDisabled (this, EventArgs.Empty);
			}
		}

		public void Dispose ()
		{
			_peripheralManager.PeripheralToCentralConnectionStateChanged -=
				HandlePeripheralToCentralConnectionStateChanged;
			_peripheralManager.PeripheralReceivedData -= HandlePeripheralReceivedData;
			// Clearing the reference makes both broadcast methods skip sending from here on.
			_peripheralManager = null;
		}

		private IPeripheral _peripheralManager;
	}

	[Serializable]
	public sealed class DataSharingEventArgs : EventArgs
	{
		public DataSharingEventArgs ()
		{
		}

		public IDataShareable DataShareable
		{
			get;
			set;
		}
	}
}
