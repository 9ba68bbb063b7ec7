/*
 * Unity component base for trick scoring, where GetScore forwards each trick to the subclass's
 * GetCalculatedScore.
 */
using Tricks;
using UnityEngine;

public abstract class AbstractTrickScoreStrategyBehaviour : MonoBehaviour, ITrickScoreStrategy
{
	#region ITrickScoreStrategy implementation

	internal abstract int GetCalculatedScore (Trick trick);

	public int GetScore (Trick trick)
	{
		return GetCalculatedScore(trick);
	}

	#endregion
}
