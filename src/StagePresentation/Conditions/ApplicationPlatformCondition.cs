/*
 * Condition decided once at construction: it is met when the expected and current platforms are
 * equal. It sets IsMet directly without calling Evaluate, so Met is not raised and preconditions
 * are not consulted.
 */
using UnityEngine;

namespace StagePresentation.Conditions {
	public class ApplicationPlatformCondition : AbstractCondition {
		public ApplicationPlatformCondition(RuntimePlatform expectedPlatform, RuntimePlatform currentPlatform, int resolutionCode = 0) : base(resolutionCode) {
			IsMet = expectedPlatform == currentPlatform;
		}

		protected override void CleanupConditions() {
		}
	}
}
