/*
 * Builds a StageStarted condition for the inspector-set stage with an optional delay. A positive
 * delay passes both the timer and the delay, while a zero or negative delay passes no timer and 0.
 */
using UnityEngine;
using System;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class StageStartedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.StageStarted>
	{

		[SerializeField]
		private StageBehaviour _stage;

		[SerializeField]
		private TimerBehaviour _timer;

		[SerializeField]
		private float _delay;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			if (_delay > 0f)
			{
				if (_timer == null)
				{
					// Fails when the condition is created if a delay is configured without a
					// timer, for example a delay of 2.5 with an empty timer slot.
					throw new DelayWasSetWithoutTimerException();
				}
				return new StagePresentation.Conditions.StageStarted(_stage.Stage, _timer, _delay, 0);
			}
			return new StagePresentation.Conditions.StageStarted(_stage.Stage, null, 0f, 0);
		}

		private class DelayWasSetWithoutTimerException : Exception
		{
		}
	}

}
