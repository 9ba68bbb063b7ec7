/*
 * Supplies an OnAppResumedManually condition that watches the app lifecycle state monitor assigned
 * in the inspector. The monitor is passed as is and is not looked up at runtime.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnAppResumedManuallyConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnAppResumedManually>
	{

		[SerializeField]
		private Connection.AppLifecycleMonitor.AppLifecycleStateMonitorBehaviour _lifecycleMonitor;

		protected override ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnAppResumedManually(_lifecycleMonitor, 0);
		}
	}

}
