using UnityEngine;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// A behaviour to update labels with information from an instance of Challenge.
	/// </summary>
	public class UpdateLabelWithChallengeBehaviour : MonoBehaviour
	{
		[SerializeField]
		private GetWeeklyChallengeBehaviour
			_challengeBehaviour;

		[SerializeField]
		private UILabel _nameLabel;

		[SerializeField]
		private UILabel _descriptionLabel;

		[SerializeField]
		private UILabel _endDateLabel;
		
		private void Awake ()
		{
			// Subscribed in Awake so the labels are ready before the challenge request started in
			// Start completes.
			_challengeBehaviour.WeeklyChallengeAvailable += HandleWeeklyChallengeAvailable;
		}

		private void OnDestroy ()
		{
			if (_challengeBehaviour != null) {
				_challengeBehaviour.WeeklyChallengeAvailable -= HandleWeeklyChallengeAvailable;
			}
		}

		/// <summary>
		/// Handles the weekly challenge was got from the GetWeeklyChallengeBehaviour
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event args.</param>
		private void HandleWeeklyChallengeAvailable (object sender, WeeklyChallengeEventArgs e)
		{
			// Each label is optional; unassigned labels are skipped.
			if (_nameLabel != null) {
				_nameLabel.text = e.ChallengeData.Name;
			}
			
			if (_descriptionLabel != null) {
				_descriptionLabel.text = e.ChallengeData.Description;
			}
			
			if (_endDateLabel != null) {
				// Shown as month abbreviation and two-digit day, in the current culture.
				_endDateLabel.text = e.ChallengeData.EndDate.ToString ("MMM dd");
			}
		}
	}
}
