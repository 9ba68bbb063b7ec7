/*
 * Supplies an OnPermissionsNotDetermined condition that observes the inspector-assigned
 * current-permissions request behaviour. It is one of three condition components built over that
 * source.
 */
using UnityEngine;
using StuntCam.Behaviours;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnPermissionsNotDeterminedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnPermissionsNotDetermined>
	{
		[SerializeField]
		private RequestCurrentPermissionsOnAwakeBehaviour _permissionRequest;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnPermissionsNotDetermined(_permissionRequest, 0);
		}
	}
}
