/*
 * A condition that evaluates itself each time the lifecycle monitor reports that the app went to
 * the background. It subscribes in the constructor and unsubscribes in CleanupConditions.
 */
using System;
using Connection.AppLifecycleMonitor;

namespace StagePresentation.Conditions
{
    public class OnAppBackgrounded: AbstractCondition
    {
        private IAppLifecycleMonitor _lifecycleMonitor;
        
        public OnAppBackgrounded(IAppLifecycleMonitor lifecycleMonitor, int resolutionCode = 0)
            :base(resolutionCode)
        {
            _lifecycleMonitor = lifecycleMonitor;
            // The handler stays attached until CleanupConditions runs, so each Backgrounded event
            // fired before then triggers one Evaluate.
            _lifecycleMonitor.Backgrounded += HandleBackgrounded;
        }

        private void HandleBackgrounded (object sender, EventArgs e)
        {
            Evaluate();
        }

        protected override void CleanupConditions ()
        {
            if (_lifecycleMonitor != null)
            {
                _lifecycleMonitor.Backgrounded -= HandleBackgrounded;
            }
        }
    }
}
