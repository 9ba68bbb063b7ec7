/*
 * A runnable that stops every coroutine on the power-state monitor and then starts a forced
 * firmware update, using the updater taken from the connection singleton in Awake.
 */
using UnityEngine;

namespace Behaviours {
	public class ForceFirmwareUpdateRunnableBehaviour : AbstractRunnableBehaviour {

		[SerializeField]
		private PowerStateMonitorBehaviour _powerState;

		private IFirmwareUpdater _firmwareUpdater;
		
		private void Awake() {
			_firmwareUpdater = SingletonBehaviour<ConnectionControlSingleton>.Instance.ForceFirmwareUpdater;
		}
		public override void Run() {
			_powerState.StopAllCoroutines();
			_firmwareUpdater.ForceFirmwareUpdate();
		}
	}
}
