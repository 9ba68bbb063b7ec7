/*
 * Shows the end-of-game summary: OnGameSet starts a delayed scroll, then fills the labels from the
 * game's Summary unless no tricks were recorded.
 */
using UnityEngine;
using System.Collections;

namespace GameMode.Behaviours
{
	public class GameSummaryShowRootBehaviour : GameShowRootBehaviour
	{
		#region Inspector

		[SerializeField]
		private AutoAnimateScrollViewBehaviour _scroller;

		[SerializeField]
		private UILabel _trickCountLabel;
		[SerializeField]
		private UILabel _totalScoreLabel;
		[SerializeField]
		private UILabel _averageScoreLabel;
		[SerializeField]
		private UILabel _airTimeLabel;
		[SerializeField]
		private UILabel _averageAirTimeLabel;
		[SerializeField]
		private UILabel _switchCountLabel;

		[SerializeField]
		private UILabel _highestScoreTrickLabel;
		[SerializeField]
		private UILabel _coolestTrickLabel;
		[SerializeField]
		private UILabel _lamestTrickLabel;

		#endregion

		/// <summary>
		/// Sets the summary information
		/// </summary>
		/// <param name="game"></param>
		public override void OnGameSet(Game game)
		{
			Summary summary = game.Summary;

			// Started before the early return, so the view still scrolls after a game with no
			// tricks.
			StartCoroutine(Scroll());

			// Summary's trick-name properties need at least one trick, and the average divides by
			// the count, so with none the labels keep their current text.
			if (summary.Tricks.Count == 0)
			{
				return;
			}

			_trickCountLabel.text = "Total Tricks: " + summary.Tricks.Count;
			_totalScoreLabel.text = "Total Score: " + summary.Score;
			// The float cast avoids integer division: a score of 25 over 2 tricks shows 12.5, not
			// 12.
			_averageScoreLabel.text = "Average Score: " + (summary.Score / (float)summary.Tricks.Count);
			_airTimeLabel.text = "Air Time: " + summary.AirTime;
			// Only aerial tricks add air time, so the average divides by their count and shows 0
			// when there are none.
			_averageAirTimeLabel.text = "Average Air Time: " + (summary.AerialTrickCount > 0 ? summary.AirTime / summary.AerialTrickCount : 0f);
			_switchCountLabel.text = "Switches: " + summary.Switches;

			_highestScoreTrickLabel.text = "\nHighest Scoring Trick: \n" + summary.HighestScoringTrickName;
			_coolestTrickLabel.text = "\nCoolest Trick: \n" + summary.CoolestTrickName;
			_lamestTrickLabel.text = "\nLamest Trick: \n" + summary.LamestTrickName;
		}

		private IEnumerator Scroll()
		{
			yield return new WaitForSeconds(3);
			_scroller.Scroll();
		}
	}
}
