/*
 * Scores a trick as the sum of its absolute rotation angles. When the landing score is positive,
 * that sum is multiplied by the landing score and an air-time bonus is added.
 */
using System;
using Tricks;
using UnityEngine;

public class SimpleTrickScoreStrategyBehaviour : AbstractTrickScoreStrategyBehaviour
{
	#region AbstractTrickScoreStrategyBehaviour implementation

	internal override int GetCalculatedScore (Trick trick)
	{
		// Summed as long so the three angles add up before the single cast back to int.
		long score = 0;
		score += Math.Abs((long)trick.Yaw);
		score += Math.Abs((long)trick.Roll);
		score += Math.Abs((long)trick.Pitch);
		
		if(HasLandingBonus(trick))
		{
			// Example: 540 degrees with landing score 1.5 and 0.8 s air time gives (int)(540 ×
			// 1.5) = 810, plus (int)(0.8 × 100) = 80, for 890.
			score = GetArialLandedScore(trick, (int)score);
			score += GetAirtimeBonus(trick);
		}

		return (int)score;
	}

	#endregion

	private static bool HasLandingBonus (Trick trick)
	{
		return trick.LandingScore > 0;
	}

	private static int GetArialLandedScore (Trick trick, int score)
	{
		return (int)(score * trick.LandingScore);
	}

	private static int GetAirtimeBonus (Trick trick)
	{
		return (int)(trick.AirTime * 100.0f);
	}
}
