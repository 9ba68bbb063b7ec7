/*
 * Supplies a StageShowing condition for the Stage of the inspector-assigned stage behaviour. Its
 * constructor takes only the stage.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class StageShowingConditionBehaviour : AbstractConditionBehaviour<
			global::StagePresentation.Conditions.StageShowing>
	{
		[SerializeField]
		private StageBehaviour _stage;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.StageShowing(_stage.Stage);
		}
	}
}
