/*
 * Builds a new MonitorReported condition on each call, bound to the monitor behaviour assigned in
 * the inspector.
 */
using UnityEngine;
using StagePresentation.Conditions;
using StagePresentation.Behaviours;
using StagePresentation.Monitors;

namespace StagePresentation.Monitors
{
	public class MonitorReportedCondition : AbstractConditionBehaviour<MonitorReported>
	{
		[SerializeField]
		private AbstractMonitorBehaviour _monitor;
        
	    protected override ICondition GetCondition()
	    {
	        var condition = new MonitorReported(_monitor);
			return condition;
	    }
	}
}
