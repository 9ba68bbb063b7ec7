/*
 * Builds a new OnAppPaused condition on each call, bound to the lifecycle state monitor assigned
 * in the inspector.
 */
using Connection.AppLifecycleMonitor;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnAppPausedConditionBehaviour: AbstractConditionBehaviour<OnAppPaused>
	{
        [UnityEngine.SerializeField]
        private AppLifecycleStateMonitorBehaviour _stateMonitor;
        
        protected override ICondition GetCondition ()
        {
            var condition = new OnAppPaused(_stateMonitor);
			return condition;
        }
	}
}
