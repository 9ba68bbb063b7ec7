/*
 * Scores one point per degree, summing absolute yaw, pitch and roll, then truncating to int.
 */
using System;
using Tricks;

namespace Tricks.ScoreStrategies
{
	public class PointPerRotation : ITrickScoreStrategy
	{
		public PointPerRotation ()
		{
		}

		#region ITrickScoreStrategy implementation

		public int GetScore (Trick trick)
		{
			return (int)(Math.Abs(trick.Yaw) + Math.Abs(trick.Pitch) + Math.Abs(trick.Roll));
		}

		#endregion
	}
}
