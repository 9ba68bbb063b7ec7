using System.Collections.Generic;
using Tricks;
using UnityEngine;
using Score;

/// <summary>
/// A strategy for scoring a chain of tricks.
/// </summary>
public abstract class AbstractChainScoreStrategyBehaviour : MonoBehaviour, IChainScoringStrategy
{
	public int GetScore (List<Trick> tricks)
	{
		// Subclasses supply the calculation; this public entry point only forwards the list.
		return GetCalculatedScore (tricks);
	}

	internal abstract int GetCalculatedScore (List<Trick> tricks);
}
