/*
 * Supplies an OnProximityReported condition that watches the connection state monitor assigned in
 * the inspector. The connecting and disconnected condition components use the same monitor type.
 */
using UnityEngine;
using StagePresentation.Conditions;
using Behaviours;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnProximityReportedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnProximityReported>
	{
		[SerializeField]
		private ConnectionStateMonitorBehaviour _connectionStateMonitor;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnProximityReported(_connectionStateMonitor, 0);
		}
	}

}
