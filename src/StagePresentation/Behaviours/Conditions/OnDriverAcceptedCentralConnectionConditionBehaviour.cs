/*
 * Supplies an OnDriverAcceptedCentralConnection condition that observes the central data share
 * control assigned in the inspector. Several driver-response condition components take this same
 * kind of control.
 */
using DataShare.Behaviours;
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnDriverAcceptedCentralConnectionConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnDriverAcceptedCentralConnection>
	{
		[SerializeField]
		private CentralDataShareControlBehaviour _discoveryControl;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnDriverAcceptedCentralConnection(_discoveryControl, 0);
		}
	}
}
