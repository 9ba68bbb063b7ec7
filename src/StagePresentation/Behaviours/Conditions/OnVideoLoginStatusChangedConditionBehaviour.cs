/*
 * Supplies an OnVideoLoginStatusChanged condition from the lazily obtained video login status
 * request singleton. The already-logged-in and not-logged-in condition components fetch the same
 * singleton.
 */
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnVideoLoginStatusChangedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnVideoLoginStatusChanged>
	{
		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			StuntCam.Behaviours.VideoLoginStatusRequestBehaviour videoLoginStatusRequestBehaviour = LazySingletonBehaviour<StuntCam.Behaviours.VideoLoginStatusRequestBehaviour>.Instance;
			return new global::StagePresentation.Conditions.OnVideoLoginStatusChanged(videoLoginStatusRequestBehaviour, 0);
		}
	}
}
