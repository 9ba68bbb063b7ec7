/*
 * Supplies an OnDriverConnectionRejected condition that observes the central data share control
 * assigned in the inspector. A fresh condition wraps that control on each GetCondition call.
 */
using DataShare.Behaviours;
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnDriverConnectionRejectedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnDriverConnectionRejected>
	{
		[SerializeField]
		private CentralDataShareControlBehaviour _discoveryBehaviour;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnDriverConnectionRejected(_discoveryBehaviour, 0);
		}
	}

}
