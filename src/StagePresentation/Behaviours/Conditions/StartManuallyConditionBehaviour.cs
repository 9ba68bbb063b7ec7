/*
 * Creates a StartManually condition and exposes StartCondition, which starts that condition
 * through the base class's Condition property when another component calls it.
 */
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class StartManuallyConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.StartManually>
	{
		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.StartManually(0);
		}

		public void StartCondition()
		{
			Condition.Start();
		}
	}
}
