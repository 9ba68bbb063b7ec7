/*
 * Condition that evaluates each time the permission reporter raises PeripheralConnectionRejected.
 * The constructor subscribes directly, so the reporter must be non-null; cleanup removes the
 * handler.
 */
using System;
using DataShare;

namespace StagePresentation.Conditions {
	public class OnDriverConnectionRejected : AbstractCondition{
		private IPeripheralPermissionReporter _permissionReporter;

		public OnDriverConnectionRejected(IPeripheralPermissionReporter permissionReporter, int resolutionCode = 0) : base(resolutionCode) {
			_permissionReporter = permissionReporter;
			_permissionReporter.PeripheralConnectionRejected += HandlePeripheralConnectionRejected;
		}

		private void HandlePeripheralConnectionRejected(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_permissionReporter != null){
				_permissionReporter.PeripheralConnectionRejected -= HandlePeripheralConnectionRejected;
			}
		}
	}
}
