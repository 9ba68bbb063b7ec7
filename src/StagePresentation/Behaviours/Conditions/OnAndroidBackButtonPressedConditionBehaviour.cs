/*
 * Builds an OnActionReceived condition bound to the shared back-button behaviour instance,
 * creating a new one on each build.
 */
using Behaviours;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnAndroidBackButtonPressedConditionBehaviour: AbstractConditionBehaviour<OnActionReceived>
	{
        protected override ICondition GetCondition()
        {
            var condition = new OnActionReceived(BackButtonPressedBehaviour.Instance);
			return condition;
        }
	}
}
