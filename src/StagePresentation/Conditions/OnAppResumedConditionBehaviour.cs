/*
 * Supplies an OnAppResumed condition that watches the app lifecycle state monitor assigned in the
 * inspector. The manual-resume variant uses the same monitor type.
 */
using UnityEngine;

namespace StagePresentation.Conditions
{
	public class OnAppResumedConditionBehaviour :
		StagePresentation.Behaviours.AbstractConditionBehaviour<global::StagePresentation.Conditions.OnAppResumed>
	{
		[SerializeField]
		private Connection.AppLifecycleMonitor.AppLifecycleStateMonitorBehaviour _lifecycleMonitor;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnAppResumed(_lifecycleMonitor, 0);
		}
	}
}
