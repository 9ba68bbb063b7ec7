/*
 * Condition that evaluates each time the firmware monitor raises FirmwareIsGood. The event data is
 * not inspected; the monitor must be non-null at construction.
 */
using FirmwareUpdating;

namespace StagePresentation.Conditions {
	public class OnFirmwareIsGood : AbstractCondition{

		private IFirmwareUpdateMonitor _firmwareMonitor;
		public OnFirmwareIsGood(IFirmwareUpdateMonitor firmwareMonitor, int resolutionCode = 0)
			: base(resolutionCode) {
			_firmwareMonitor = firmwareMonitor;
			_firmwareMonitor.FirmwareIsGood += HandleFirmwareIsGood;
		}

		private void HandleFirmwareIsGood(object sender, FirmwareIsGoodEventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_firmwareMonitor != null){
				_firmwareMonitor.FirmwareIsGood -= HandleFirmwareIsGood;
			}
		}
	}
}
