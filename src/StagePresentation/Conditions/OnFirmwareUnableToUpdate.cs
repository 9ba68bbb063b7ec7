/*
 * Condition that evaluates each time the firmware monitor raises UnableToUpdateFirmware. The
 * monitor is subscribed in the constructor and unsubscribed in cleanup, so it must be non-null for
 * both.
 */
using System;
using FirmwareUpdating;

namespace StagePresentation.Conditions {
	public class OnFirmwareUnableToUpdate : AbstractCondition{

		private IFirmwareUpdateMonitor _firmwareMonitor;

		public OnFirmwareUnableToUpdate(IFirmwareUpdateMonitor firmwareMonitor, int resolutionCode = 0) : base(resolutionCode) {
			_firmwareMonitor = firmwareMonitor;
			_firmwareMonitor.UnableToUpdateFirmware += HandleUnableToUpdateFirmware;
		}

		private void HandleUnableToUpdateFirmware(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			_firmwareMonitor.UnableToUpdateFirmware -= HandleUnableToUpdateFirmware;
		}
	}
}
