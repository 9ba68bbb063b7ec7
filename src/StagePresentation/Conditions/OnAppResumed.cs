/*
 * Condition that evaluates whenever the lifecycle monitor raises UnBackgrounded. The constructor
 * subscribes directly, so the monitor must be non-null; cleanup unsubscribes.
 */
using System;
using Connection.AppLifecycleMonitor;

namespace StagePresentation.Conditions {
	public class OnAppResumed : AbstractCondition {
		private IAppLifecycleMonitor _lifecycleMonitor;

		public OnAppResumed(IAppLifecycleMonitor lifecycleMonitor, int resolutionCode = 0) : base(resolutionCode) {
			_lifecycleMonitor = lifecycleMonitor;
			_lifecycleMonitor.UnBackgrounded += HandleUnBackgrounded;
		}

		private void HandleUnBackgrounded(object sender, System.EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_lifecycleMonitor != null) {
				_lifecycleMonitor.UnBackgrounded -= HandleUnBackgrounded;
			}
		}
	}
}
