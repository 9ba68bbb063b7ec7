/*
 * Condition that evaluates each time the connection state monitor raises RobotConnecting. The
 * event data is not inspected; cleanup unsubscribes.
 */
using Connection;

namespace StagePresentation.Conditions {
	public class OnConnecting : AbstractCondition {
		private IConnectionStateMonitor _stateMonitor;

		public OnConnecting(IConnectionStateMonitor stateMonitor, int resolutionCode = 0) : base(resolutionCode) {
			_stateMonitor = stateMonitor;
			_stateMonitor.RobotConnecting += HandleRobotConnecting;
		}

		private void HandleRobotConnecting(object sender, RobotConnectionEventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_stateMonitor != null) {
				_stateMonitor.RobotConnecting -= HandleRobotConnecting;
			}
		}
	}
}
