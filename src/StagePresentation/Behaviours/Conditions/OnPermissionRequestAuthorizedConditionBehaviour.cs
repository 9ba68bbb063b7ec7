/*
 * Supplies an OnPermissionRequestAuthorized condition from the lazily obtained permission request
 * singleton and an inspector-assigned click source.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnPermissionRequestAuthorizedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnPermissionRequestAuthorized>
	{

		/// <summary>
		/// This field is not serialized and is filled only inside GetCondition, when the singleton
		/// is fetched.
		/// </summary>
		private StuntCam.Behaviours.StuntCamPermissionRequestBehaviour _permissionRequest;
		[SerializeField]
		private SendEventOnClickBehaviour _clickMonitor;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			_permissionRequest = LazySingletonBehaviour<StuntCam.Behaviours.StuntCamPermissionRequestBehaviour>.Instance;
			return new global::StagePresentation.Conditions.OnPermissionRequestAuthorized(_permissionRequest, _clickMonitor, 0);
		}
	}
}
