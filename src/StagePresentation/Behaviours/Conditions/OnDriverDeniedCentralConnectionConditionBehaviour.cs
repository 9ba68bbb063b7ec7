/*
 * Supplies an OnDriverDeniedCentralConnection condition over the central data share control set in
 * the inspector. It is the denied counterpart of the accepted-central-connection condition
 * component.
 */
using DataShare.Behaviours;
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnDriverDeniedCentralConnectionConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnDriverDeniedCentralConnection>
	{

		[SerializeField]
		private CentralDataShareControlBehaviour _discoveryBehaviour;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnDriverDeniedCentralConnection(_discoveryBehaviour, 0);
		}
	}

}
