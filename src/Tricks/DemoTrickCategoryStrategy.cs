/*
 * Classifies a trick using half-turn thresholds. A roll of 180 degrees or more either way gives
 * Flip or BackFlip, and a pitch of 180 or more either way gives RightRoll or LeftRoll. GetCategory
 * returns the first match, checking roll before pitch. GetCategories yields one result per axis,
 * and yaw is always Unknown.
 */
using System.Collections.Generic;

namespace Tricks
{
	public class DemoTrickCategoryStrategy : ITrickCategorizationStrategy
	{
		IEnumerable<TrickCategory> _categories;

		#region ITrickCategorizationStrategy implementation

		public IEnumerable<TrickCategory> GetCategories (Trick trick)
		{
			// Always yields exactly three entries in yaw, roll, pitch order, including the Unknown
			// ones.
			yield return EvaluateYaw(trick.Yaw);
			yield return EvaluateRoll(trick.Roll);
			yield return EvaluatePitch(trick.Pitch);
		}

		public TrickCategory GetCategory (Trick trick)
		{
			if(trick.Roll >= 180.0f)
			{
				return TrickCategory.Flip;
			}
			
			if(trick.Roll <= -180.0f)
			{
				return TrickCategory.BackFlip;
			}
			
			if(trick.Pitch >= 180.0f)
			{
				return TrickCategory.RightRoll;
			}
			
			if(trick.Pitch <= -180.0f)
			{
				return TrickCategory.LeftRoll;
			}
			
			return TrickCategory.Unknown;
		}

		#endregion

		TrickCategory EvaluateYaw(float yaw)
		{
			return TrickCategory.Unknown;
		}

		TrickCategory EvaluatePitch(float pitch)
		{
			if(pitch >= 180.0f)
			{
				return TrickCategory.RightRoll;
			}
			
			if(pitch <= -180.0f)
			{
				return TrickCategory.LeftRoll;
			}

			return TrickCategory.Unknown;
		}
		
		TrickCategory EvaluateRoll(float roll)
		{
			if(roll >= 180.0f)
			{
				return TrickCategory.Flip;
			}
			
			if(roll <= -180.0f)
			{
				return TrickCategory.BackFlip;
			}

			return TrickCategory.Unknown;
		}
	}
}
