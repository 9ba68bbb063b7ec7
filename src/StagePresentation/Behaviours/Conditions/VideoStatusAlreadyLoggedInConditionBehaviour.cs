/*
 * Supplies a VideoStatusAlreadyLoggedIn condition from the lazily obtained video login status
 * request singleton. Its not-logged-in counterpart is built from the same singleton.
 */
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class VideoStatusAlreadyLoggedInConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.VideoStatusAlreadyLoggedIn>
	{
		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			StuntCam.Behaviours.VideoLoginStatusRequestBehaviour videoLoginStatusRequestBehaviour = LazySingletonBehaviour<StuntCam.Behaviours.VideoLoginStatusRequestBehaviour>.Instance;
			return new global::StagePresentation.Conditions.VideoStatusAlreadyLoggedIn(videoLoginStatusRequestBehaviour, 0);
		}
	}
}
