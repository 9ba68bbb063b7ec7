/*
 * Condition that evaluates each time the permission reporter raises PeripheralDeniedConnection.
 * The constructor subscribes directly, so the reporter must be non-null; cleanup removes the
 * handler.
 */
using System;
using DataShare;

namespace StagePresentation.Conditions {
	public class OnDriverDeniedConnection : AbstractCondition {
		private IPeripheralPermissionReporter _permissionReporter;

		public OnDriverDeniedConnection(IPeripheralPermissionReporter permissionReporter, int resolutionCode = 0) : base(resolutionCode) {
			_permissionReporter = permissionReporter;
			_permissionReporter.PeripheralDeniedConnection += HandlePeripheralDeniedConnection;
		}

		private void HandlePeripheralDeniedConnection(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_permissionReporter != null) {
				_permissionReporter.PeripheralDeniedConnection -= HandlePeripheralDeniedConnection;
			}
		}
	}
}
