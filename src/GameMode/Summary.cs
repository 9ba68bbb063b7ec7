using System.Collections.Generic;
using Tricks;
using UnityEngine;

namespace GameMode
{
	/// <summary>
	/// Collects every trick of one game and the totals shown on the summary screen; cleared by
	/// Game.Start through Reset.
	/// </summary>
	public class Summary
	{
		/// <summary>
		/// A list of all tricks performed in the game.
		/// </summary>
		public List<Trick> Tricks
		{
			get;
			private set;
		}

		/// <summary>
		/// The name of the highest scoring trick.
		/// </summary>
		public string HighestScoringTrickName
		{
			get
			{
				// Starts below zero, so a game of tricks scoring zero (drifts, plain jumps) still has
				// one; ties keep the earliest trick.
				int score = -1;

				Trick highestScoringTrick = null;
				foreach (Trick trick in Tricks)
				{
					if (trick.Score > score)
					{
						score = trick.Score;
						highestScoringTrick = trick; 
					}
				}

				return highestScoringTrick.Name;
			}
		}

		/// <summary>
		/// The name of the coolest sounding trick.
		/// </summary>
		public string CoolestTrickName
		{
			get
			{
				// Picks the trick with the longest name, empty names too; ties keep the earliest trick.
				int longestNameLength = -1;

				Trick coolestTrick = null;
				foreach (Trick trick in Tricks)
				{
					if (trick.Name.Length > longestNameLength)
					{
						longestNameLength = trick.Name.Length;
						coolestTrick = trick;
					}
				}

				return coolestTrick.Name;
			}
		}

		/// <summary>
		/// The name of the lamest trick.
		/// </summary>
		public string LamestTrickName
		{
			get
			{
				// Starts at int.MaxValue so the first trick with any lower score is taken; ties
				// keep the earliest trick.
				int score = int.MaxValue;

				Trick lamestTrick = null;
				foreach (Trick trick in Tricks)
				{
					if (trick.Score < score)
					{
						score = trick.Score;
						lamestTrick = trick;
					}
				}

				return lamestTrick.Name;
			}
		}

		/// <summary>
		/// The total number of aerial tricks performed.
		/// (used to compute air time average)
		/// </summary>
		public int AerialTrickCount
		{
			get;
			private set;
		}

		/// <summary>
		/// The overall score.
		/// </summary>
		public int Score
		{
			get;
			private set;
		}

		/// <summary>
		/// The overall time the duck was in the air (summation of all trick times running in-air tricks).
		/// </summary>
		public float AirTime
		{
			get;
			private set;
		}

		/// <summary>
		/// The total time the duck was doing tricks jump or ground tricks)
		/// </summary>
		public float TotalTime
		{
			get;
			private set;
		}

		/// <summary>
		/// The number of times the duck landed with its tail light on.
		/// </summary>
		public int Switches
		{
			get;
			private set;
		}

		/// <summary>
		/// Creates the summary data
		/// </summary>
		public Summary()
		{
			Tricks = new List<Trick>();
		}

		/// <summary>
		/// Resets the bookkeeeping of the class.
		/// </summary>
		public void Reset()
		{
			Tricks.Clear();

			Score = 0;
			AirTime = 0;
			TotalTime = 0;
			Switches = 0;
			AerialTrickCount = 0;
		}

		/// <summary>
		/// Adds data from a trick to the summary.
		/// </summary>
		/// <param name="trick"></param>
		public void SetTrickData(Trick trick)
		{
			// Each call adds one trick to the list and to every running total; a trick passed
			// twice is counted twice.
			Tricks.Add(trick);

			Score += trick.Score;
			TotalTime += trick.Time;

			if (trick.Switched)
			{
				Switches++;

			}

			// Only aerial tricks are counted here and add air time, while TotalTime also includes
			// ground tricks.
			if (trick.Type == Trick.TrickType.Aerial)
			{
				AirTime += trick.AirTime;
				AerialTrickCount++;
			}
		}
	}
}
