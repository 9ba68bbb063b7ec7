/*
 * Supplies an OnAwaitingDriverResponse condition that observes the central data share control
 * assigned in the inspector. Each GetCondition call builds a new condition around that same
 * control.
 */
using DataShare.Behaviours;
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnAwaitingDriverResponseConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnAwaitingDriverResponse>
	{
		[SerializeField]
		private CentralDataShareControlBehaviour _dataShareDiscovery;

		protected override ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnAwaitingDriverResponse(_dataShareDiscovery, 0);
		}
	}
}
