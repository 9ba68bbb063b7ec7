/*
 * Accumulates one trick's rotation, time and landing data. Name and Score are worked out through
 * the injected strategies on every read, so they reflect values added since. Update messages fill
 * the trick through the constructor and then AddTrickValues, and landing messages set AirTime and
 * LandingScore.
 */
using System;

namespace Tricks
{
	public class Trick
	{
		public enum TrickType {Unknown, Aerial, Land, Drift};

		readonly ITrickNameStrategy _nameStrategy;
		ITrickScoreStrategy _scoreStrategy;

		public Trick (ITrickNameStrategy nameStrategy, ITrickScoreStrategy scoreStrategy, float[] trickValues = null)
		{
			_nameStrategy = nameStrategy;
			_scoreStrategy = scoreStrategy;

			if(trickValues != null)
			{
				// Time and AirTime start from the same slot. Later updates add only to Time, and a
				// landing overwrites AirTime.
				Type = (TrickType)(int)trickValues[(int)OravalValueIndices.TrickType];
				Yaw = trickValues[(int)OravalValueIndices.Yaw];
				Pitch = trickValues[(int)OravalValueIndices.Pitch];
				Roll = trickValues[(int)OravalValueIndices.Roll];
				Time = trickValues[(int)OravalValueIndices.AirTimeOrLandTime];
				AirTime = trickValues[(int)OravalValueIndices.AirTimeOrLandTime];
			}

			// Zero means no landing yet; SimpleTrickScoreStrategyBehaviour applies its bonus only
			// above zero.
			LandingScore = 0;
		}
		
		public string Name 
		{
			get
			{
				return _nameStrategy.GetName(this);
			}
		}
		
		public bool Switched 
		{
			get; 
			set;
		}
		
		public bool Inverted
		{
			get; 
			set;
		}

		public bool Stalled
		{
			get; 
			set;
		}
		
		public TrickType Type
		{
			get; 
			set;
		}

		public float Yaw 
		{
			get; 
			set;
		}
		
		public float Pitch 
		{
			get; 
			set;
		}

		public float Roll 
		{
			get; 
			set;
		}

		public float Time
		{
			get;
			set;
		}

		public float LandingScore
		{
			get; 
			set;
		}

		public float AirTime
		{ 
			get; 
			set; 
		}

		public int Score
		{
			get
			{
				return _scoreStrategy.GetScore(this);
			}
		}

		public void AddTrickValues (float[] additiveValues)
		{
			Yaw += additiveValues[(int)OravalValueIndices.Yaw];
			Pitch += additiveValues[(int)OravalValueIndices.Pitch];
			Roll += additiveValues[(int)OravalValueIndices.Roll];
			Time += additiveValues[(int)OravalValueIndices.AirTimeOrLandTime];
		}

		public void AddLandingValues (float[] landingValues)
		{
			// Reads fixed positions 1 and 2 of the landing message, not the named indices used
			// elsewhere.
			AirTime = landingValues[1];
			LandingScore = landingValues[2];
		}
	}
}
