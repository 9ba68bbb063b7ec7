/*
 * Downloads a weekly challenge from a configured URL when the component starts, builds a Challenge
 * from the first entry of the response's result array, and raises WeeklyChallengeAvailable with
 * it. Start launches a coroutine that waits on the request. On an error it only logs; otherwise it
 * logs the raw body and passes it to the JSON extractor. Listeners must subscribe before the
 * response arrives, because the event is raised only once per download.
 */
using System;
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// Weekly challenge event arguments.
	/// </summary>
	[Serializable]
	public sealed class WeeklyChallengeEventArgs : EventArgs
	{
		public Challenge ChallengeData {
			get;
			set;
		}
	}

	/// <summary>
	/// A behaviour to get a weekly challenge from the web API
	/// </summary>
	public class GetWeeklyChallengeBehaviour : MonoBehaviour
	{
		/// <summary>
		/// Raised after a successful parse only; it is not raised when the request fails or the
		/// body is empty.
		/// </summary>
		public event EventHandler<WeeklyChallengeEventArgs> WeeklyChallengeAvailable;

		[SerializeField]
		private string _GetWeeklyChallengeUrl;
		
		void Start()
		{
			StartCoroutine (GetWeeklyChallenge());
		}
		
		private IEnumerator GetWeeklyChallenge ()
		{
			WWW w = new WWW (_GetWeeklyChallengeUrl);
			yield return w;
			
			if (!string.IsNullOrEmpty (w.error)) {
				DebugLogManager.Log ("GetWeeklyChallengeBehaviour+GetWeeklyChallenge: Error = " + w.error,
					DebugLogManager.LogLevel.Info, 1);
			} else {
			
				DebugLogManager.Log ("GetWeeklyChallengeBehaviour+GetWeeklyChallenge: Json = " + w.text,
					DebugLogManager.LogLevel.Info, 1);
				
				ExtractChallengeFromJson (w.text);
			
			}
		}

		/// <summary>
		/// Extracts the challenge from json.
		/// </summary>
		/// <param name="json">The json string from the webrequest.</param>
		private void ExtractChallengeFromJson (string json){
			
			if (!string.IsNullOrEmpty (json)) {
				Dictionary<string, object> challengeJson = Json.Deserialize (json) as Dictionary<string, object>;
				
				// Expects a top-level "result" array and reads only its first element; an empty
				// array or a missing key throws here instead of skipping the event.
				Dictionary<string, object> result = ((List<object>)challengeJson["result"])[0] as Dictionary<string, object>;
				Dictionary<string, object> type = result["challengetype"] as Dictionary<string, object>;
				
				DebugLogManager.Log ("GetWeeklyChallengeBehaviour+Type: Name = " + type["name"].ToString(),
					DebugLogManager.LogLevel.Info, 1);
				
				string name = result["name"].ToString ();
				string description = result["description"].ToString ();
				
				// Example Json value: "2013-07-05T14:31:06.706Z"
				DateTime endDate = DateTime.ParseExact (result["end"].ToString (),
					"yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture,
					System.Globalization.DateTimeStyles.AssumeUniversal);
				
				string prizeName = result["prize_name"].ToString ();
				
				string typeName = type["name"].ToString ();
				
				// Challenge turns the type name into an enum value, falling back to Default for
				// names it does not recognise.
				Challenge challengeData = new Challenge (name, description, endDate, prizeName, typeName);
				
				if (WeeklyChallengeAvailable != null) {
					WeeklyChallengeAvailable (this, new WeeklyChallengeEventArgs () {
						ChallengeData = challengeData
					});
				}
			}
		}
	}
}
