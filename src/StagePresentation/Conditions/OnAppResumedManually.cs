/*
 * Condition that evaluates whenever the lifecycle monitor raises ManuallyUnBackgrounded, a
 * separate event from UnBackgrounded. The monitor must be non-null at construction; cleanup
 * unsubscribes.
 */
using System;
using Connection.AppLifecycleMonitor;

namespace StagePresentation.Conditions {
	public class OnAppResumedManually : AbstractCondition {
		private IAppLifecycleMonitor _lifecycleMonitor;

		public OnAppResumedManually(IAppLifecycleMonitor lifecycleMonitor, int resolutionCode = 0) 
			: base(resolutionCode) {
			_lifecycleMonitor = lifecycleMonitor;
			_lifecycleMonitor.ManuallyUnBackgrounded += HandleManuallyUnBackgrounded;
		}

		private void HandleManuallyUnBackgrounded(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_lifecycleMonitor != null) {
				_lifecycleMonitor.ManuallyUnBackgrounded -= HandleManuallyUnBackgrounded;
			}
		}
	}
}
