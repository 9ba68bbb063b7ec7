/*
 * Supplies an OnTimerExpired condition from the inspector-assigned timer and the inspector-set
 * time value. Both values are passed to the condition unchanged.
 */
using UnityEngine;

namespace StagePresentation.Behaviours
{
	public class OnTimerExpiredConditionBehaviour : AbstractConditionBehaviour<
			global::StagePresentation.Conditions.OnTimerExpired>
	{
		[SerializeField]
		private TimerBehaviour _timer;

		[SerializeField]
		private float _time;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnTimerExpired(_timer, _time, 0);
		}
	}
}
