/*
 * Component base that supplies a trick scoring strategy to the trick control component.
 */
using UnityEngine;

namespace Tricks.ScoreStrategies.Behaviours
{
	public abstract class AbstractScoreStrategyBehaviour : MonoBehaviour
	{
		public abstract ITrickScoreStrategy GetScoreStrategy();
	}
}
