/*
 * Condition that evaluates each time the naming reporter raises NamingComplete. The reporter must
 * be non-null at construction; cleanup unsubscribes.
 */
using System;
using Behaviours;

namespace StagePresentation.Conditions {
	public class OnNamingCompleteCondition : AbstractCondition {
		private INamingCompleteReporter _nameReporter;

		public OnNamingCompleteCondition(INamingCompleteReporter nameReporter, int resolutionCode = 0) : base(resolutionCode) {
			_nameReporter = nameReporter;
			_nameReporter.NamingComplete += HandleNamingComplete;
		}

		private void HandleNamingComplete(object sender, System.EventArgs e) {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_nameReporter != null) {
				_nameReporter.NamingComplete -= HandleNamingComplete;
			}
		}
	}
}
