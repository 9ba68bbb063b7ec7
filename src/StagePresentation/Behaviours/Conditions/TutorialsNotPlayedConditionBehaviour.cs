/*
 * Supplies a TutorialsNotPlayedCondition built around the lazily obtained SettingsController
 * singleton. The singleton is fetched each time GetCondition runs.
 */
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class TutorialsNotPlayedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.TutorialsNotPlayedCondition>
	{
		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			SettingsController settingsController = LazySingletonBehaviour<SettingsController>.Instance;
			return new global::StagePresentation.Conditions.TutorialsNotPlayedCondition(settingsController, 0);
		}
	}
}
