/*
 * Supplies an OnStuntCamCancelled condition over the peripheral data share control assigned in the
 * inspector. A new condition is built on each GetCondition call.
 */
using DataShare.Behaviours;
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnStuntCamCancelledConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnStuntCamCancelled>
	{
		[SerializeField]
		private PeripheralDataShareControlBehaviour _dataShare;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnStuntCamCancelled(_dataShare, 0);
		}
	}
}
