/*
 * Supplies an OnDriverAcceptedConnection condition over the central data share control assigned in
 * the inspector. A fresh condition wraps that control on each GetCondition call.
 */
using DataShare.Behaviours;
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnDriverAcceptedConnectionConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnDriverAcceptedConnection>
	{
		[SerializeField]
		private CentralDataShareControlBehaviour _dataShareDiscovery;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnDriverAcceptedConnection(_dataShareDiscovery, 0);
		}
	}

}
