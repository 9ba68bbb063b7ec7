/*
 * Supplies an OnCameraManDisconnected condition over the peripheral data share control assigned in
 * the inspector. It mirrors the connected-condition component, which uses the same kind of
 * control.
 */
using DataShare.Behaviours;
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnCameraManDisconnectedConditionBehaviour : 
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnCameraManDisconnected>
	{
		[SerializeField]
		private PeripheralDataShareControlBehaviour _dataShareControl;
		protected override ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnCameraManDisconnected(_dataShareControl, 0);
		}
	}
}
