/*
 * Condition met when a connection initialization event reports IsDarkside; other initialization
 * events are ignored.
 */
using Connection;

namespace StagePresentation.Conditions {
	public class OnDarksideConnectionInitialized : AbstractCondition{

		private IConnectionInitializationMonitor _monitor;

		public OnDarksideConnectionInitialized(IConnectionInitializationMonitor monitor, int resolutionCode = 0) : base(resolutionCode) {
			_monitor = monitor;
			_monitor.Initialized += HandleInitialized;
		}

		private void HandleInitialized(object sender, ConnectionInitializedEventArgs e) {
			if (e.IsDarkside){
				// IsMet is set before Evaluate, so it reads true even when unmet preconditions
				// stop the Met event from being raised.
				IsMet = true;
				Evaluate();
			}
		}

		protected override void CleanupConditions() {
			if (_monitor != null) {
				_monitor.Initialized -= HandleInitialized;
			}
		}
	}
}
