/*
 * Builds a trick's display name. It joins an optional height adjective with the aerial word, a
 * switch/inverted modifier, the yaw spin rounded to half turns, the pitch and roll names, and a
 * stall name. Drift tricks return only the drift name. _hasAdjective is cleared at the start of
 * each GetName and set by the first count adjective, so a name carries at most one, and calls on
 * one instance must not overlap.
 */
using System;
using System.Collections.Generic;

namespace Tricks
{	
	public class GridNameStrategy : ITrickNameStrategy
	{
		readonly Dictionary<TrickCategory, string> _elementalNames;
		readonly List<string> _heightAdjectives;
		readonly List<string> _countAdjectives;
		
		bool _hasAdjective;
		
		public GridNameStrategy (
			Dictionary<TrickCategory, string> elementalNames, 
			List<string> countAdjectives, 
			List<string> heightAdjectives, 
			Dictionary<TrickCategory, string> dominantAdjectives, 
			Dictionary<TrickCategory, Dictionary<TrickCategory, string>> compoundNames)
		{
			_elementalNames = elementalNames;
			_countAdjectives = countAdjectives;
			_heightAdjectives = heightAdjectives;
		}

		public string AerialAdjective { get; set; }
		public string InvertedAdjective { get; set; }
		public string SwitchAdjective { get; set; }
		public string InvertedSwitchAdjective { get; set; }
		public string MaxSpinTrickName { get; set; }
		public string StalledTrickName { get; set; }
		public string DriftTrickName { get; set; }
		public int MaxSpinDegrees { get; set; }

		#region ITrickNameStrategy implementation

		public string GetName (Trick trick)
		{
			_hasAdjective = false;
			// Magnitudes at or past int.MaxValue become positive int.MaxValue, so the later int
			// casts stay in range.
			float yaw = Math.Abs(trick.Yaw) >= int.MaxValue ? int.MaxValue : trick.Yaw;
			float roll = Math.Abs(trick.Roll) >= int.MaxValue ? int.MaxValue : trick.Roll;
			float pitch = Math.Abs(trick.Pitch) >= int.MaxValue ? int.MaxValue : trick.Pitch;
			
			string name = GetAerialName(trick);
			name += GetModName(trick);
			
			if(trick.Type == Trick.TrickType.Drift)
			{
				return DriftTrickName;
			}
			
			// Pitch comes first and a space appears only when both parts exist. Because pitch is
			// built first, it claims the single count adjective when both are present.
			string rollPitch = HasRollString(roll) && HasPitchString(pitch) ? 
				GetPitchNameString(pitch) + " " + GetRollNameString(roll) : 
					GetPitchNameString(pitch) + GetRollNameString(roll);

			string yawName = GetYawNameString(yaw);
			
			// A space parts the stall name from a spin, flip or roll before it.
			string stalled = trick.Stalled && (yawName + rollPitch).Length > 0 ? " " + GetStalledName(trick) : GetStalledName(trick);
			
			if(!string.IsNullOrEmpty(rollPitch) && !string.IsNullOrEmpty(yawName))
			{
				yawName += " ";
			}
			
			return name + yawName + rollPitch + stalled;
		}

		#endregion

		string GetStalledName(Trick trick)
		{		
			return trick.Stalled ? StalledTrickName : string.Empty;
		}

		string GetAerialName (Trick trick)
		{
			if(trick.Type == Trick.TrickType.Aerial)
			{
				// Example: 0.9 s gives (int)(1.225 × 0.81 × 100) = 99, so index 9, lowered to the
				// last index if the list is shorter. An empty list makes the index -1.
				int score = (int)(1.225 * Math.Pow(trick.AirTime, 2.0) * 100.0);
				int tempScore = score / 10;
				
				if(tempScore > _heightAdjectives.Count - 1)
				{
					tempScore = _heightAdjectives.Count - 1;
				}
				
				return _heightAdjectives[tempScore] + " " + AerialAdjective + " ";
			}
			else
			{
				return string.Empty;
			}
		}
		
		string GetModName (Trick trick)
		{
			string modString = string.Empty;
			
			if(trick.Switched && trick.Inverted)
			{
				modString = InvertedSwitchAdjective;
			}
			else if(trick.Switched)
			{
				modString = SwitchAdjective;
			}
			else if(trick.Inverted)
			{
				modString = InvertedAdjective;
			}
			
			return string.IsNullOrEmpty(modString) ? modString : modString + " ";
		}

		string GetYawNameString (float yaw)
		{
			int yawUpperValue = 0;
			
			// Rounds down to whole half turns: 400 gives 360 and 170 gives nothing. A value at or
			// past MaxSpinDegrees gives MaxSpinTrickName, which with MaxSpinDegrees at 0 covers
			// even no spin.
			for(int i = (int)Math.Abs(yaw); i >= 180; i -= 180)
			{
				yawUpperValue += 180;
			}
			
			return yawUpperValue >= MaxSpinDegrees ? 
				MaxSpinTrickName : 
				yawUpperValue > 0 ? yawUpperValue.ToString() : string.Empty;
		}
		
		string GetRollNameString (float roll)
		{
			// Roll needs a half turn and counts half turns, while pitch needs a full turn and
			// counts full turns.
			return HasRollString(roll) ? GetCountAdjectiveString(roll, 180.0f) + GetRollString(roll) : string.Empty;
		}
		
		string GetPitchNameString (float pitch)
		{
			return HasPitchString(pitch) ? GetCountAdjectiveString(pitch, 360.0f) + GetFlipString(pitch) : string.Empty;
		}

		static bool HasRollString (float roll)
		{
			return Math.Abs(roll) >= 180.0f;
		}

		static bool HasPitchString (float pitch)
		{
			return Math.Abs(pitch) >= 360.0f;
		}

		static int GetNumberOfTumbles (float degrees, float tumbleThreshold)
		{
			int tumbles = 0;
			
			// Counts whole thresholds in the magnitude: 540 with 180 gives 3, and 359 with 360
			// gives 0.
			for(float i = Math.Abs(degrees); i >= tumbleThreshold; i -= tumbleThreshold)
			{
				tumbles++;
			}
			
			return tumbles;
		}

		string GetCountAdjectiveString (int count)
		{
			// Count is 1-based. An empty list entry adds no word but still uses up the one
			// adjective allowed per name.
			if(count == 0 || _hasAdjective)
			{
				return string.Empty;
			}
			
			if(count <= _countAdjectives.Count)
			{
				_hasAdjective = true;
				return string.IsNullOrEmpty(_countAdjectives[count - 1]) ? string.Empty : _countAdjectives[count - 1] + " ";
			}
			
			_hasAdjective = true;
			return _countAdjectives[_countAdjectives.Count - 1] + " ";
		}
		
		string GetCountAdjectiveString (float degrees, float tumbleThreshold)
		{
			return GetCountAdjectiveString(GetNumberOfTumbles (degrees, tumbleThreshold));
		}
		
		string GetRollString (float roll)
		{
			// Negative roll takes the LeftRoll name; the dictionary needs both keys or the lookup
			// throws.
			return roll < 0 ? _elementalNames[TrickCategory.LeftRoll] : _elementalNames[TrickCategory.RightRoll];
		}
		
		string GetFlipString (float pitch)
		{
			// A pitch of exactly zero would pick BackFlip, but HasPitchString keeps zero from
			// reaching here.
			TrickCategory category = pitch > 0 ? TrickCategory.Flip : TrickCategory.BackFlip;
			return _elementalNames[category];
		}
	}
}
