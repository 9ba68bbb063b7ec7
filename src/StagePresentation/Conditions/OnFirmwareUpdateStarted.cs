/*
 * Condition that evaluates each time the firmware monitor raises FirmwareUpdateStarted. The
 * monitor must be non-null because the constructor subscribes directly; cleanup removes the
 * handler.
 */
using System;
using FirmwareUpdating;

namespace StagePresentation.Conditions {
	public class OnFirmwareUpdateStarted : AbstractCondition{

		private IFirmwareUpdateMonitor _firmwareMonitor;

		public OnFirmwareUpdateStarted(IFirmwareUpdateMonitor firmwareMonitor, int resolutionCode = 0) : base(resolutionCode) {
			_firmwareMonitor = firmwareMonitor;
			_firmwareMonitor.FirmwareUpdateStarted += HandleFirmwareUpdateStarted;
		}

		private void HandleFirmwareUpdateStarted(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_firmwareMonitor != null){
				_firmwareMonitor.FirmwareUpdateStarted -= HandleFirmwareUpdateStarted;
			}
		}
		 
	}
}
