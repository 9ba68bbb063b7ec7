/*
 * Supplies an OnCameraManConnected condition that observes the peripheral-side data share control
 * assigned in the inspector. Each GetCondition call builds a new condition around that control.
 */
using DataShare.Behaviours;
using UnityEngine;
using StagePresentation.Conditions;
using StuntCam;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnCameraManConnectedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnCameraManConnected>
	{
		[SerializeField]
		private PeripheralDataShareControlBehaviour _dataShareController;

		protected override ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnCameraManConnected(_dataShareController, 0);
		}
	}
}
