/*
 * Condition that evaluates each time the data-share reporter raises DataSharingEnabled. The event
 * data is ignored. The reporter must be non-null at construction; cleanup unsubscribes.
 */
using DataShare;

namespace StagePresentation.Conditions {
	public class OnCameraManConnected : AbstractCondition {
		private IDataShareConnectionReporter _shareReporter;

		public OnCameraManConnected(IDataShareConnectionReporter shareReporter, int resolutionCode = 0) : base(resolutionCode) {
			_shareReporter = shareReporter;
			_shareReporter.DataSharingEnabled += HandleDataSharingEnabled;
		}

		private void HandleDataSharingEnabled(object sender, DataSharingEventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_shareReporter != null) {
				_shareReporter.DataSharingEnabled -= HandleDataSharingEnabled;
			}
		}
	}
}
