/*
 * Supplies an OnDriverDeniedConnection condition that watches the central data share control
 * assigned in the inspector. A fresh condition wraps that control on each GetCondition call.
 */
using DataShare.Behaviours;
using StagePresentation.Conditions;
using UnityEngine;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnDriverDeniedConnectionConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnDriverDeniedConnection>
	{

		[SerializeField]
		private CentralDataShareControlBehaviour _dataShareDiscovery;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnDriverDeniedConnection(_dataShareDiscovery, 0);
		}
	}

}
