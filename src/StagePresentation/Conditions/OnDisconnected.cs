/*
 * Condition met when the robot either disconnects or fails to connect. Both monitor events are
 * routed to one handler, so either event triggers Evaluate. Cleanup removes both subscriptions.
 */
using Connection;

namespace StagePresentation.Conditions {
	public class OnDisconnected : AbstractCondition {
		private IConnectionStateMonitor _stateMonitor;

		public OnDisconnected(IConnectionStateMonitor stateMonitor, int resolutionCode = 0) : base(resolutionCode) {
			_stateMonitor = stateMonitor;
			_stateMonitor.RobotDisconnected += HandleRobotDisconnected;
			_stateMonitor.RobotConnectionFailed += HandleRobotDisconnected;
		}

		private void HandleRobotDisconnected(object sender, RobotConnectionEventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_stateMonitor != null) {
				_stateMonitor.RobotDisconnected -= HandleRobotDisconnected;
				_stateMonitor.RobotConnectionFailed -= HandleRobotDisconnected;
			}
		}
	}
}
