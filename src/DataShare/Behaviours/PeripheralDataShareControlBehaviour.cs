/*
 * Runs the peripheral side of the data-share link and is the hub the other behaviours subscribe
 * to. Awake takes the Peripheral and SettingsController singletons, builds a
 * PeripheralDataShareController and hooks its events. It also ties advertising to the app:
 * advertising starts when the connection control is initialized and stops when the app is
 * backgrounded. When the controller reports sharing enabled, the connection is either rejected or
 * accepted; an accepted connection is forwarded as DataSharingEnabled and ends advertising. A
 * disable forwards DataSharingDisabled and resumes advertising. Incoming data is re-raised as
 * ReceivedData.
 */
using System;
using System.Collections;
using Connection.AppLifecycleMonitor;
using Controllers;
using SpheroUnityPlugin.ByteKeyValueShare;
using SpheroUnityPlugin.Platform.ByteKeyValueShare;
using SpheroUnityPlugin.Utils;
using UnityEngine;

namespace DataShare.Behaviours
{
    public class PeripheralDataShareControlBehaviour : MonoBehaviour, IDataShareConnectionReporter, IPeripheralToCentralListener
    {
        #region members

        [SerializeField]
        private Connection.AppLifecycleMonitor.AppLifecycleStateMonitorBehaviour _lifecycleMonitor = null;

        [SerializeField]
        private ConnectionControlBehaviour _connectionControl = null;

		private IPeripheral _peripheralManager;
		private PeripheralDataShareController _dataSharingController;
		private SettingsController _settingsControl;
		#endregion
		#region properties
        /// <summary>
        /// Holds the last shareable reported by the controller; it is set even when the connection
        /// is then rejected.
        /// </summary>
        public IDataShareable DataShare { get; private set; }
		/// <summary>
		/// True only while an accepted connection is active.
		/// </summary>
		public bool StuntCamConnected { get; private set; }
		#endregion
		#region events
        public event EventHandler<DataSharingEventArgs> DataSharingEnabled;

		public event EventHandler<EventArgs> DataSharingDisabled;

		public event EventHandler<SpheroUnityPlugin.ByteKeyValueShare.ReceivedMessageEventArgs> ReceivedData;
		#endregion
		#region MonoBehaviour lifecycle
		private void Awake()
		{
			_peripheralManager = LazySingleton<Peripheral>.Instance;
			_settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
			_connectionControl.Initialized += HandleInitialized;
			_lifecycleMonitor.Backgrounded += HandleBackgrounded;

			InitializeDataSharingController();
		}

		private void InitializeDataSharingController()
		{
			_dataSharingController = new PeripheralDataShareController(_peripheralManager);
			_dataSharingController.DataSharingEnabled += HandleDataSharingEnabled;
			_dataSharingController.DataSharingDisabled += HandleDataSharingDisabled;
            _dataSharingController.ReceivedData += HandleReceivedData;
		}

		private void OnDestroy()
		{
			// Before teardown, a one-byte rejection message goes out through the last known
			// DataShare.
			if(_peripheralManager != null)
			{
				_peripheralManager.StopAdvertising();
				StuntCamConnected = false;

				if(DataShare != null)
				{
					DataShare.BroadcastToCentral(
						(byte)CameramanKeys.ConnectionRejected, 
						new byte[1]
					);
				}
			}

			if(_connectionControl != null)
			{
				_connectionControl.Initialized -= HandleInitialized;
			}

			if(_lifecycleMonitor != null)
			{
				_lifecycleMonitor.Backgrounded -= HandleBackgrounded;
			}

			if(_dataSharingController != null)
			{
				_dataSharingController.DataSharingEnabled -= HandleDataSharingEnabled;
				_dataSharingController.DataSharingDisabled -= HandleDataSharingDisabled;
                _dataSharingController.ReceivedData -= HandleReceivedData;

				// The controller is created in Awake and owned by this behaviour, so it is
				// disposed and released here.
				_dataSharingController.Dispose();
				_dataSharingController = null;
			}
		}
		#endregion
		#region event handling

        private void HandleBackgrounded(object sender, EventArgs e)
		{
			_peripheralManager.StopAdvertising();
		}
		
		private void HandleInitialized (object sender, Connection.ConnectionInitializedEventArgs e)
		{
			_peripheralManager.StartAdvertising();
        }

        private void HandleReceivedData (object sender, ReceivedMessageEventArgs e)
        {
            if(ReceivedData != null)
            {
                ReceivedData(this, e);
            }
        }

        private void HandleDataSharingEnabled (object sender, DataSharingEventArgs e)
		{
			DataShare = e.DataShareable;

			// A rejected connection raises no DataSharingEnabled, so listeners never receive this
			// shareable and advertising continues.
			if(ShouldRejectConnection())
			{
				StuntCamConnected = false;
				DataShare.BroadcastToCentral(
					(byte)CentralKeys.ConnectionRejected,
					new byte[1]
				);
			}
			else
			{
				StuntCamConnected = true;
				SendDataSharingEnabledEvent(e);

				// Advertising stops only after the listeners have been given the shareable.
				_peripheralManager.StopAdvertising();
			}
		}

		private void HandleDataSharingDisabled (object sender, EventArgs e)
		{
			StuntCamConnected = false;
			SendDataSharingDisabledEvent(e);

			_peripheralManager.StartAdvertising();
		}

		private void SendDataSharingEnabledEvent(DataSharingEventArgs e)
		{
			if(DataSharingEnabled != null)
			{
				DataSharingEnabled(this, e);
			}
		}

		private void SendDataSharingDisabledEvent(EventArgs e)
		{
			if(DataSharingDisabled != null)
			{
				DataSharingDisabled(this, e);
			}
		}

		/// <summary>
		/// Connections are refused while the settings say tutorials should play.
		/// </summary>
		private bool ShouldRejectConnection()
		{
			return _settingsControl.ShouldPlayTutorials;
		}
		#endregion
		#region editor simulations
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
        public void SimulateReceivedData(byte key, byte[] value)
        {
            if(ReceivedData != null)
            {
                ReceivedData(this, new ReceivedMessageEventArgs
                {
                    Key = key,
                    Value = value
                });
            }
        }

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public void SimulateDataSharingEvent(bool enabled)
		{
			StuntCamConnected = enabled;

			if(enabled)
			{
				if(ShouldRejectConnection())
				{
					StuntCamConnected = false;
				}
				else
				{
					StuntCamConnected = true;
					
					if(DataSharingEnabled != null)
					{
						// Listeners receive a null shareable, so their own null checks skip every
						// broadcast in the editor.
						DataSharingEnabled(this, new DataSharingEventArgs{ DataShareable = null });
					}
					
					_peripheralManager.StopAdvertising();
				}
			}
			else
			{
                if(DataSharingDisabled != null)
				{
					// This passes null instead of EventArgs.Empty, so handlers must not read the
					// argument.
					DataSharingDisabled(this, null);
				}
			}
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public void SimulateCountdown(int count)
		{
			if(count >= 0)
			{
				StartCoroutine(CountdownCoroutine(count));
			}
		}

		/// <summary>
		/// Sends the count and then every lower value down to 0, one second apart: a count of 3
		/// produces 3, 2, 1, 0. Values above 255 wrap when they are cast to a byte.
		/// </summary>
		private IEnumerator CountdownCoroutine(int count)
		{
			var localCount = count;

			do
			{
				if(ReceivedData != null)
				{
					ReceivedData(this, new ReceivedMessageEventArgs
					{
                        Key = (byte)CameramanKeys.CountdownValue, 
                        Value = new[] { (byte)localCount }
					});
				}

				--localCount;
				yield return new WaitForSeconds(1.0f);

			} while(localCount >= 0);
		}
		#endregion
    }
}
