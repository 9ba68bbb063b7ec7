/*
 * Condition that evaluates each time the permission reporter raises PeripheralDeniedConnection,
 * the same event used by the non-central variant. The reporter must be non-null at construction.
 */
using System;
using DataShare;

namespace StagePresentation.Conditions {
	public class OnDriverDeniedCentralConnection : AbstractCondition{

		private IPeripheralPermissionReporter _permissionReporter;

		public OnDriverDeniedCentralConnection(IPeripheralPermissionReporter permissionReporter, int resolutionCode = 0) : base(resolutionCode) {
			_permissionReporter = permissionReporter;
			_permissionReporter.PeripheralDeniedConnection += HandlePeripheralDeniedConection;
		}

		private void HandlePeripheralDeniedConection(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_permissionReporter != null){
				_permissionReporter.PeripheralDeniedConnection -= HandlePeripheralDeniedConection;
			}
		}
	}
}
