/*
 * Condition that evaluates each time the data-share reporter raises DataSharingDisabled. The
 * reporter must be non-null because the constructor subscribes directly; cleanup removes the
 * handler.
 */
using System;
using DataShare;

namespace StagePresentation.Conditions {
	public class OnCameraManDisconnected : AbstractCondition {
		private IDataShareConnectionReporter _dataShareReporter;

		public OnCameraManDisconnected(IDataShareConnectionReporter dataShareReporter, int resolutionCode = 0) : base(resolutionCode) {
			_dataShareReporter = dataShareReporter;
			_dataShareReporter.DataSharingDisabled += HandleDataSharingDisabled;
		}

		private void HandleDataSharingDisabled(object sender, EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_dataShareReporter != null) {
				_dataShareReporter.DataSharingDisabled -= HandleDataSharingDisabled;
			}
		}
	}
}
