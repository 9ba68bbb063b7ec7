/*
 * Supplies a StageEnded condition for the Stage of the inspector-assigned stage behaviour. The
 * expected ConditionResolution is passed on as its int value.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class StageEndedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.StageEnded>
	{
		[SerializeField]
		private StageBehaviour _stage;

		[SerializeField]
		private ConditionResolution _expectedResolution;

		protected override ICondition GetCondition()
		{
			int resolutionCode = (int)_expectedResolution;
			return new global::StagePresentation.Conditions.StageEnded(_stage.Stage, resolutionCode, 0);
		}
	}

}
