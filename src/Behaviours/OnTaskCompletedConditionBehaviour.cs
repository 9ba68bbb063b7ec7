/*
 * Builds an OnTaskCompleted condition that watches the lazily obtained endless-mode task stream
 * singleton.
 */
using StagePresentation.Behaviours;
using StagePresentation.Conditions;
using UnityEngine;

namespace Behaviours
{
	public class OnTaskCompletedConditionBehaviour : AbstractConditionBehaviour<OnTaskCompleted>
	{
		
		protected override ICondition GetCondition()
		{
			return new OnTaskCompleted(LazySingletonBehaviour<EndlessMode.Behaviours.TaskStreamBehaviour>.Instance, 0);
		}
	}
}
