/*
 * Supplies an OnDisconnected condition that watches the connection state monitor assigned in the
 * inspector. A new condition is built on each GetCondition call.
 */
using UnityEngine;
using StagePresentation.Conditions;
using Behaviours;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnDisconnectedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnDisconnected>
	{
		[SerializeField]
		private ConnectionStateMonitorBehaviour _connectionStateMonitor;

		protected override ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnDisconnected(_connectionStateMonitor, 0);
		}
	}

}
