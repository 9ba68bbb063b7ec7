/*
 * Component that hands out a new point-per-rotation strategy on every GetScoreStrategy call.
 */
namespace Tricks.ScoreStrategies.Behaviours
{
	public class PointPerRotationScoreStrategyBehaviour : AbstractScoreStrategyBehaviour
	{
		#region implemented abstract members of AbstractScoreStrategyBehaviour

		public override ITrickScoreStrategy GetScoreStrategy ()
		{
			return new PointPerRotation();
		}

		#endregion
	}
}
