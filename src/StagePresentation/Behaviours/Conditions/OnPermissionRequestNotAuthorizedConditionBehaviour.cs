/*
 * Supplies an OnPermissionRequestNotAuthorized condition from the lazily obtained permission
 * request singleton. Unlike the authorized variant, it takes no click source.
 */
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnPermissionRequestNotAuthorizedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnPermissionRequestNotAuthorized>
	{

		/// <summary>
		/// This field is not serialized and holds the singleton only after GetCondition has run.
		/// </summary>
		private StuntCam.Behaviours.StuntCamPermissionRequestBehaviour _permissionRequest;
		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			_permissionRequest = LazySingletonBehaviour<StuntCam.Behaviours.StuntCamPermissionRequestBehaviour>.Instance;
			return new global::StagePresentation.Conditions.OnPermissionRequestNotAuthorized(_permissionRequest, 0);
		}
	}
}
