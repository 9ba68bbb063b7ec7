/*
 * Condition that evaluates each time the central connection listener raises
 * PeripheralDisconnectedFromCentral. The listener must be non-null at construction; cleanup
 * unsubscribes.
 */
using System;
using DataShare;

namespace StagePresentation.Conditions {
	public class OnDriverDisconnected : AbstractCondition {

		private ICentralToPeripheralConnectionListener _centralListener;

		public OnDriverDisconnected(ICentralToPeripheralConnectionListener listener, int resolutionCode = 0) : base(resolutionCode) {
			_centralListener = listener;
			_centralListener.PeripheralDisconnectedFromCentral += HandlePeripheralDisconnectedFromCentral;
		}

		private void HandlePeripheralDisconnectedFromCentral(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_centralListener != null){
				_centralListener.PeripheralDisconnectedFromCentral -= HandlePeripheralDisconnectedFromCentral;
			}
		}
	}
}
