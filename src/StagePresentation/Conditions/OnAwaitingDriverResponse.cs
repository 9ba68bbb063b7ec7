/*
 * Condition that evaluates each time the permission reporter raises ConnectionAwaitingResponse.
 * The reporter is subscribed in the constructor, so it must be non-null; cleanup removes the
 * handler.
 */
using System;
using DataShare;

namespace StagePresentation.Conditions {
	public class OnAwaitingDriverResponse : AbstractCondition{

		private IPeripheralPermissionReporter _permissionReporter;

		public OnAwaitingDriverResponse(IPeripheralPermissionReporter permissionReporter, int resolutionCode = 0) : base(resolutionCode) {
			_permissionReporter = permissionReporter;
			_permissionReporter.ConnectionAwaitingResponse += HandleConnectionAwaitingResponse;
		}

		private void HandleConnectionAwaitingResponse(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if(_permissionReporter != null){
				_permissionReporter.ConnectionAwaitingResponse -= HandleConnectionAwaitingResponse;
			}
		}
	}
}
