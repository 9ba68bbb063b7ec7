/*
 * Condition that evaluates every time the given monitor raises Reported. The monitor must be
 * non-null, since the constructor subscribes to it directly; cleanup removes the subscription.
 */
using System;
using StagePresentation.Monitors;

namespace StagePresentation.Conditions {
	public class MonitorReported : AbstractCondition {
		private IMonitor _monitor;

		public MonitorReported(IMonitor monitor, int resolutionCode = 0) : base(resolutionCode) {
			_monitor = monitor;
			_monitor.Reported += HandleReported;
		}

		private void HandleReported(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_monitor != null) {
				_monitor.Reported -= HandleReported;
			}
		}
	}
}
