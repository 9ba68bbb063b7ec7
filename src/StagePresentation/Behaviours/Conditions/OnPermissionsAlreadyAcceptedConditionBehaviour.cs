/*
 * Supplies an OnPermissionsAlreadyAccepted condition over the inspector-assigned behaviour that
 * requests current permissions on Awake. The accepted, not-determined and denied condition
 * components share this source type.
 */
using UnityEngine;
using StagePresentation.Conditions;
using StuntCam.Behaviours;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnPermissionsAlreadyAcceptedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnPermissionsAlreadyAccepted>
	{
		[SerializeField]
		private RequestCurrentPermissionsOnAwakeBehaviour _permissionRequest;

		protected override ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnPermissionsAlreadyAccepted(_permissionRequest, 0);
		}
	}
}
