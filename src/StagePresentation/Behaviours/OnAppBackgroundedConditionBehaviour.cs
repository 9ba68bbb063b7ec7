/*
 * Builds a new OnAppBackgrounded condition per call from the monitor assigned in the inspector.
 * That condition subscribes to the monitor's Backgrounded event and evaluates whenever the event
 * fires.
 */
using Connection.AppLifecycleMonitor;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours
{
    public class OnAppBackgroundedConditionBehaviour: AbstractConditionBehaviour<OnAppBackgrounded>
    {
        [UnityEngine.SerializeField]
        private AppLifecycleStateMonitorBehaviour _lifecycleMonitor;
        
        protected override ICondition GetCondition ()
        {
            var condition = new OnAppBackgrounded(_lifecycleMonitor);
            return condition;
        }
    }
}
