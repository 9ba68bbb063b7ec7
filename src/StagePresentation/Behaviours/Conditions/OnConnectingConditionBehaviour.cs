/*
 * Supplies an OnConnecting condition that watches the connection state monitor assigned in the
 * inspector. A new condition is built on each GetCondition call.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnConnectingConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnConnecting>
	{
		[SerializeField]
		private ConnectionStateMonitorBehaviour _connectionStateMonitor;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnConnecting(_connectionStateMonitor, 0);
		}
	}
}
