/*
 * Drives the central side of a device-to-device link: it discovers a peripheral, introduces itself
 * by name, and turns the peripheral's replies into accept, deny or reject events. Awake takes the
 * shared Central singleton, hooks its connection-state and notification events and starts
 * discovery; OnDestroy undoes all three. When the link is Ready, the filtered device name goes out
 * and ConnectionAwaitingResponse fires. The peripheral then answers with a permission response
 * followed by a driver name. _driverAcceptedInitialConnection carries a positive permission across
 * those two messages, and any negative outcome disconnects and stops discovery.
 */
using System;
using System.Collections;
using Controllers;
using SpheroUnityPlugin.ByteKeyValueShare;
using SpheroUnityPlugin.Platform.ByteKeyValueShare;
using SpheroUnityPlugin.Utils;
using UnityEngine;

namespace DataShare.Behaviours
{
    public class CentralDataShareControlBehaviour : MonoBehaviour, IPeripheralPermissionReporter, ICentralToPeripheralConnectionListener
    {
        #region members
		/// <summary>
		/// Seconds between sending the pairing cancellation and disconnecting; only
		/// SendCancellationNotification uses it.
		/// </summary>
		[SerializeField, Tooltip("The delay at which to disconnect the peripheral after the event is received")]
		private float _peripheralDisconnectDelay = 1.0f;

		/// <summary>
		/// Applied one after another to the device name, each filter receiving the previous
		/// filter's output; an empty array leaves the name unchanged.
		/// </summary>
		[SerializeField, Tooltip("Each of these will be applied in order")]
		private UserNameFilter[] _userNameFilters = null;

		private ICentral _centralManager;
		/// <summary>
		/// Set by a positive permission response and cleared by acceptance or denial; while it is
		/// set, the next driver-name message completes the connection.
		/// </summary>
		private bool _driverAcceptedInitialConnection;
        #endregion

		#region events
		public event EventHandler<EventArgs> PeripheralDeniedConnection;
		public event EventHandler<EventArgs> PeripheralAcceptedConnection;
		public event EventHandler<EventArgs> PeripheralConnectionRejected;
		public event EventHandler<EventArgs> ConnectionAwaitingResponse;
		public event EventHandler<EventArgs> PeripheralDisconnectedFromCentral;
		#endregion
		
		#region MonoBehaviour LifeCycle
		private void Awake()
		{
			_centralManager = SpheroUnityPlugin.Utils.LazySingleton<Central>.Instance;
			_centralManager.CentralToPeripheralConnectionStateChanged += HandleCentralToPeripheralConnectionStateChanged;
            _centralManager.CentralReceivedNotification += HandleCentralReceivedNotification;

			_centralManager.StartDiscovery();
		}


		private void OnDestroy()
		{
			if(_centralManager != null)
			{
                _centralManager.CentralToPeripheralConnectionStateChanged -= HandleCentralToPeripheralConnectionStateChanged;
                _centralManager.CentralReceivedNotification -= HandleCentralReceivedNotification;
                _centralManager.StopDiscovery();
            }
		}
		#endregion
        
        #region automaton notifications

        private void HandleCentralReceivedNotification(object sender, ReceivedMessageEventArgs e)
        {
            if (IsConnectionRejectedKey(e.Key))
            {
                RejectConnection();
            }
            else if (IsPermissionResponseKey(e.Key))
            {
                // Reads only the first byte: any non-zero value means the driver permitted the
                // connection. An empty value makes BitConverter throw.
                var permissionResponse = BitConverter.ToBoolean(e.Value, 0);

                if (permissionResponse)
                {
                    _driverAcceptedInitialConnection = true;
                    // Stopping discovery here means no further peripheral is found while the
                    // driver name is still outstanding.
                    _centralManager.StopDiscovery();
                }
                else
                {
                    DenyConnection();
                }
            }
            else if (IsDriverNameResponseKey(e.Key))
            {
                // The name is stored even when no permission has arrived yet. It triggers
                // acceptance only if the flag is already set, so a name that arrives before the
                // permission is kept but does not accept the connection.
                LazySingletonBehaviour<SettingsController>.Instance.LastDriverNameBytes = e.Value;

                if (_driverAcceptedInitialConnection)
                {
                    AcceptConnection();
                }
            }
        }

        private static bool IsConnectionRejectedKey(byte key)
        {
            return key == (byte)CentralKeys.ConnectionRejected;
        }

        private void RejectConnection()
        {
            SendPeripheralConnectionRejectedEvent();
            DisconnectPeripheral();
        }

        private bool IsPermissionResponseKey(byte key)
        {
            return key == (byte)CentralKeys.PeripheralPermissionResponse;
        }
        
        private void AcceptConnection()
        {
            SendPeripheralAcceptedConnectionEvent();

            // Clearing the flag means a later driver-name message updates the stored name without
            // raising the accepted event again.
            _driverAcceptedInitialConnection = false;
        }

        private void DenyConnection()
        {
            _driverAcceptedInitialConnection = false;
            SendPeripheralDeniedConnectionEvent();
            DisconnectPeripheral();
        }

        private bool IsDriverNameResponseKey(byte key)
        {
            return key == (byte)CentralKeys.DriverName;
        }

        #endregion
        #region connections
		private void HandleCentralToPeripheralConnectionStateChanged(object sender, LinkStateChangedEventArgs e)
		{
			if (e.State == ConnectionState.Ready)
			{
                SendDeviceName();
                SendConnectionAwaitingResponseEvent();
            }
			else if(e.State == ConnectionState.NotConnected)
			{
				// Discovery restarts whenever the link drops, so the central goes back to looking
				// for a peripheral.
				_centralManager.StartDiscovery();

				if(PeripheralDisconnectedFromCentral != null)
				{
					PeripheralDisconnectedFromCentral(this, EventArgs.Empty);
				}
			}
		}

		private void SendConnectionAwaitingResponseEvent()
		{
			if(ConnectionAwaitingResponse != null)
			{
				ConnectionAwaitingResponse(this, EventArgs.Empty);
			}
		}

        private void SendDeviceName()
        {
            var filteredDeviceName = GetFilteredDeviceName(SystemInfo.deviceName);
			// Encoding.Default depends on the platform, so the peripheral has to decode the bytes
			// with a compatible encoding.
			var deviceBytes = System.Text.Encoding.Default.GetBytes(filteredDeviceName);
			((ILinkManager)_centralManager).SendMessage((byte)CentralKeys.DeviceName, deviceBytes);
        }

        private string GetFilteredDeviceName(string rawDeviceName)
        {
            var filteredName = rawDeviceName;

			foreach(var filter in _userNameFilters)
			{
				filteredName = filter.FilterString(filteredName);
			}

            return filteredName;
        }

		public void SendCancellationNotification()
		{
			((ILinkManager)_centralManager).SendMessage((byte)CentralKeys.UserPairingCancellation, new byte[1]);
			// The disconnect runs in a coroutine after _peripheralDisconnectDelay seconds instead
			// of straight away; unlike DisconnectPeripheral, this path leaves discovery running.
			StartCoroutine(DisconnectPeripheralAfterDelay());
		}

		private IEnumerator DisconnectPeripheralAfterDelay()
		{
			yield return new WaitForSeconds(_peripheralDisconnectDelay);
			_centralManager.DisconnectPeripheral();
		}

		/// <summary>
		/// Used on reject and deny: besides dropping the link it stops discovery, which stays off
		/// until a NotConnected state change restarts it.
		/// </summary>
		private void DisconnectPeripheral()
		{
			_centralManager.DisconnectPeripheral();
			_centralManager.StopDiscovery();
		}
		#endregion
		#region events
		private void SendPeripheralDeniedConnectionEvent()
		{
			if(PeripheralDeniedConnection != null)
			{
				PeripheralDeniedConnection(this, EventArgs.Empty);
			}
		}

		private void SendPeripheralAcceptedConnectionEvent()
		{
			if(PeripheralAcceptedConnection != null)
			{
				PeripheralAcceptedConnection(this, EventArgs.Empty);
			}
		}

		private void SendPeripheralConnectionRejectedEvent()
		{
			if(PeripheralConnectionRejected != null)
			{
				PeripheralConnectionRejected(this, EventArgs.Empty);
			}
		}
		#endregion
		#region simulations
		/// <summary>
		/// These are editor-only helpers: the Conditional attribute removes calls to them from
		/// builds without UNITY_EDITOR. They raise the events without touching the link or the
		/// flag.
		/// </summary>
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
        public void SimulateConnectionRejectedEvent()
		{
			if(PeripheralConnectionRejected != null)
			{
				PeripheralConnectionRejected(this, EventArgs.Empty);
			}
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public void SimulateAwaitingResponseEvent()
		{
			if(ConnectionAwaitingResponse != null)
			{
				ConnectionAwaitingResponse(this, EventArgs.Empty);
			}
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public void SimulateConnectionAcceptedEvent()
		{
			if(PeripheralAcceptedConnection != null)
			{
				PeripheralAcceptedConnection(this, EventArgs.Empty);
			}
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public void SimulateConnectionDeniedEvent()
		{
			if(PeripheralDeniedConnection != null)
			{
				PeripheralDeniedConnection(this, EventArgs.Empty);
			}
		}
		#endregion
    }
}
