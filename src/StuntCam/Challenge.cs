using System;

namespace StuntCam
{
	/// <summary>
	/// Data structure class for a video challenge.
	/// </summary>
	public class Challenge
	{
		/// <summary>
		/// The type string is mapped once here; unknown names become Default.
		/// </summary>
		public Challenge (string name, string description, DateTime endDate, string prize, string type)
		{
			Name = name;
			Description = description;
			EndDate = endDate;
			Prize = prize;
			Type = GetChallengeType (type);
		}
		
		public string Name {
			get;
			private set;
		}

		public string Description {
			get;
			private set;
		}

		public DateTime EndDate {
			get;
			private set;
		}
		
		public string Prize {
			get;
			private set;
		}

		public ChallengeType Type {
			get;
			private set;
		}
		
		/// <summary>
		/// Gets the ChallengeType that matches the type name.
		/// </summary>
		/// <returns> The challenge type. </returns>
		/// <param name="typeString">Type string.</param>
		private ChallengeType GetChallengeType (string typeString)
		{
			switch (typeString) {
			case "Jump":
				return ChallengeType.Jump;
			case "Prop":
				return ChallengeType.Prop;
			case "Trick":
				return ChallengeType.Trick;
			// The source name "Drifting" maps to Drift, unlike the other names, which match
			// exactly.
			case "Drifting":
				return ChallengeType.Drift;
			default:
				return ChallengeType.Default;
			}
		}
	}
}    
