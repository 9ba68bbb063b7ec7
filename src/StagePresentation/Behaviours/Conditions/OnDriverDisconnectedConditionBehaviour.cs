/*
 * Supplies an OnDriverDisconnected condition over the central data share control assigned in the
 * inspector. A new condition is built on each GetCondition call.
 */
using DataShare.Behaviours;
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnDriverDisconnectedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnDriverDisconnected>
	{
		[SerializeField]
		private CentralDataShareControlBehaviour _dataShareDiscovery;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnDriverDisconnected(_dataShareDiscovery, 0);
		}
	}

}
