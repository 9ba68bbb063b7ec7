/*
 * Supplies an OnPermissionsPreviouslyDenied condition over the inspector-assigned
 * current-permissions request behaviour. A fresh condition wraps that behaviour on each
 * GetCondition call.
 */
using UnityEngine;
using StuntCam.Behaviours;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnPermissionsPreviouslyDeniedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnPermissionsPreviouslyDenied>
	{
		[SerializeField]
		private RequestCurrentPermissionsOnAwakeBehaviour _permissionRequest;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnPermissionsPreviouslyDenied(_permissionRequest, 0);
		}
	}
}
