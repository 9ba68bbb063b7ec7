/*
 * Condition that evaluates whenever the lifecycle monitor raises Paused. The monitor must be
 * non-null at construction; cleanup unsubscribes from the event.
 */
using System;
using Connection.AppLifecycleMonitor;

namespace StagePresentation.Conditions {
	public class OnAppPaused : AbstractCondition{
		private IAppLifecycleMonitor _lifecycleMonitor;

		public OnAppPaused(IAppLifecycleMonitor lifecycleMonitor, int resolutionCode = 0) : base(resolutionCode){
			_lifecycleMonitor = lifecycleMonitor;
			_lifecycleMonitor.Paused += HandlePaused;
		}

		private void HandlePaused(object sender, EventArgs e) {
			Evaluate();
		}

		
		protected override void CleanupConditions() {
			if (_lifecycleMonitor != null){
				_lifecycleMonitor.Paused -= HandlePaused;
			}
		}
	}
}
