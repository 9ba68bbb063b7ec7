/*
 * Supplies an OnNamingCompleteCondition that observes the naming behaviour assigned in the
 * inspector. A new condition is built on each GetCondition call.
 */
using UnityEngine;
using Behaviours;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnNamingCompleteConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnNamingCompleteCondition>
	{
		[SerializeField]
		private InfiniteDarksideNamingBehaviour _nameReporter;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnNamingCompleteCondition(_nameReporter, 0);
		}
	}
}
