/*
 * Condition that evaluates each time the permission reporter raises PeripheralAcceptedConnection.
 * The reporter must be non-null at construction; cleanup unsubscribes.
 */
using System;
using DataShare;

namespace StagePresentation.Conditions {
	public class OnDriverAcceptedCentralConnection : AbstractCondition{
		private IPeripheralPermissionReporter _reporter;

		public OnDriverAcceptedCentralConnection(IPeripheralPermissionReporter reporter, int resolutionCode = 0) : base(resolutionCode) {
			_reporter = reporter;
			_reporter.PeripheralAcceptedConnection += HandlePeripheralAcceptedConnection;
		}

		private void HandlePeripheralAcceptedConnection(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_reporter != null){
				_reporter.PeripheralAcceptedConnection -= HandlePeripheralAcceptedConnection;
			}
		}
	}
}
