/*
 * Condition that evaluates each time the permission reporter raises PeripheralAcceptedConnection,
 * the same event used by the central-connection variant. The reporter must be non-null at
 * construction.
 */
using System;
using DataShare;

namespace StagePresentation.Conditions {
	public class OnDriverAcceptedConnection : AbstractCondition {
		private IPeripheralPermissionReporter _permissionReporter;

		public OnDriverAcceptedConnection(IPeripheralPermissionReporter permissionReporter, int resolutionCode = 0) : base(resolutionCode) {
			_permissionReporter = permissionReporter;
			_permissionReporter.PeripheralAcceptedConnection += HandlePeripheralAcceptedConnection;
		}

		private void HandlePeripheralAcceptedConnection(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_permissionReporter != null){
				_permissionReporter.PeripheralAcceptedConnection -= HandlePeripheralAcceptedConnection;
			}
		}
	}
}
