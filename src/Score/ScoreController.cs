/*
 * Tracks a running total and a high score, saving both through an IScoreStorage and raising
 * ScoreUpdated after each change. LoadScores reads the saved values and raises the high score to
 * at least DefaultHighScore. AddScore then adds positive amounts, treating each single amount as a
 * high-score candidate. The parameterless constructor leaves no storage and a DefaultHighScore of
 * 0.
 */
using System;
using UnityEngine;
using IO;

namespace Score
{
	public class ScoreController
	{
		public event EventHandler<ScoreEventArgs> ScoreUpdated;
		
		public int TotalScore {get; private set;}
		public int HighScore {get; private set;}
		public int DefaultHighScore {get; set;}
	
		private IScoreStorage ScoreStorage {get; set;}
		
		#region Constructors
		public ScoreController()
		{
		}
		
		public ScoreController(IScoreStorage scoreStorage)
		{
			this.ScoreStorage = scoreStorage;
			// The floor that LoadScores raises a lower stored high score to.
			this.DefaultHighScore = 50;
		}
		#endregion
		#region Score Updates
		public void AddScore(int newScore)
		{
			// Zero and negative amounts are ignored: nothing is saved and no event is raised.
			if(newScore > 0)
			{
				TotalScore += newScore;
				
				// The high score is the largest single amount, not the total. With a high score of
				// 50, adding 60 makes it 60, while the total grows by 60.
				if(newScore > HighScore)
				{
					HighScore = newScore;
					ScoreStorage.SaveHighScore(HighScore);
				}
				
				ScoreStorage.SaveTotalScore(TotalScore);
				
				SendScoreEvent();
			}
		}
		
		public void ResetHighScore()
		{
			// The event that follows carries the HighScore read back from storage after the reset.
			ScoreStorage.ResetHighScore();
			HighScore = ScoreStorage.GetHighScore();
			
			SendScoreEvent();
		}
		
		public void LoadScores()
		{
			TotalScore = ScoreStorage.GetTotalScore();
			HighScore = ScoreStorage.GetHighScore();
			
			// A stored high score of 0 with the default 50 becomes 50 and is written back to
			// storage.
			if(HighScore < DefaultHighScore)
			{
				HighScore = DefaultHighScore;
				ScoreStorage.SaveHighScore(HighScore);
			}
			
			SendScoreEvent();
		}
		
		private void SendScoreEvent()
		{
			// The event is raised only when something is subscribed.
			if(ScoreUpdated != null)
			{
				ScoreUpdated(this, new ScoreEventArgs{TotalScore = this.TotalScore, HighScore = this.HighScore});
			}
		}
		#endregion
	}
	
	[Serializable]
	public sealed class ScoreEventArgs : System.EventArgs
	{
		public ScoreEventArgs()
		{
		}
		
		public int TotalScore {get; set;}
		public int HighScore {get; set;}
	}
}
