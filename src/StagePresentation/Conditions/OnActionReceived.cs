/*
 * Condition that registers a callback on an action source and evaluates each time the action
 * fires. Cleanup removes that same callback.
 */
using Util;

namespace StagePresentation.Conditions {
	public class OnActionReceived : AbstractCondition {
		
		private IActionListenable _actionListenable;

		public OnActionReceived(IActionListenable actionListenable, int resolutionCode = 0) : base(resolutionCode) {
			_actionListenable = actionListenable;
			_actionListenable.AddActionListener(MeetCondition);
		}

		private void MeetCondition() {
			Evaluate();
		}

		protected override void CleanupConditions() {
			if (_actionListenable != null) {
				_actionListenable.RemoveActionListener(MeetCondition);
			}
		}
	}
}
