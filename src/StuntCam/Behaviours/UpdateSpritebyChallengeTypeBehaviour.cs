/*
 * Shows one of several sprite objects according to the type of the weekly challenge once it
 * arrives. It subscribes to the challenge source in Awake and unsubscribes when destroyed.
 */
using UnityEngine;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// A behaviour to change the type based on a challenge.
	/// </summary>
	public class UpdateSpriteByChallengeTypeBehaviour : MonoBehaviour
	{
		[SerializeField]
		private GetWeeklyChallengeBehaviour
			_weeklyChallenge;
		
		[SerializeField]
		private UISprite _defaultSprite;
		
		[SerializeField]
		private UISprite _jumpSprite;
		
		[SerializeField]
		private UISprite _propSprite;
		
		[SerializeField]
		private UISprite _trickSprite;

		[SerializeField]
		private UISprite _driftSprite;
		
		private void Awake ()
		{
			_weeklyChallenge.WeeklyChallengeAvailable += HandleWeeklyChallengeAvailable;
		}

		private void OnDestroy ()
		{
			// Checked first because the challenge source may be destroyed before this component.
			if (_weeklyChallenge != null) {
				_weeklyChallenge.WeeklyChallengeAvailable -= HandleWeeklyChallengeAvailable;
			}
		}

		/// <summary>
		/// Handles the weekly challenge was got from the GetWeeklyChallengeBehaviour
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event args.</param>
		private void HandleWeeklyChallengeAvailable (object sender, WeeklyChallengeEventArgs e)
		{
			// Only the sprite matching the type is activated; the others keep the state they
			// already had in the scene.
			switch (e.ChallengeData.Type) {
			
			case ChallengeType.Default:
				_defaultSprite.gameObject.SetActive (true);
				break;
				
			case ChallengeType.Jump:
				_jumpSprite.gameObject.SetActive (true);
				break;
				
			case ChallengeType.Prop:
				_propSprite.gameObject.SetActive (true);
				break;
				
			case ChallengeType.Trick:
				_trickSprite.gameObject.SetActive (true);
				break;

			case ChallengeType.Drift:
				_driftSprite.gameObject.SetActive (true);
				break;
			}
		}
	}
}
