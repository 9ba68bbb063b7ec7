/*
 * Puts the current countdown value into the label on each change and blanks the label when the
 * count reaches zero.
 */
using System.Collections;
using UnityEngine;

namespace StuntCam.Behaviours
{
	public class UpdateLabelOnCountdownChangedBehaviour : MonoBehaviour
	{
		[SerializeField]
		private CameramanCountdownBehaviour _countdown;
		[SerializeField]
		private UILabel _countDownLabel;

		private void Awake ()
		{
			_countdown.CountdownChanged += HandleCountdownChanged;
		}

		private void OnDestroy ()
		{
			if (_countdown != null)
			{
				_countdown.CountdownChanged -= HandleCountdownChanged;
			}
		}

		private void HandleCountdownChanged (object sender, CameramanCountdownEventArgs e)
		{
			if (_countDownLabel != null)
			{
				// Example: a count of 3 shows "3", while a count of 0 clears the label instead of
				// showing "0".
				if (e.CurrentCount == 0)
				{
					_countDownLabel.text = string.Empty;
				}
				else
				{
					_countDownLabel.text = e.CurrentCount.ToString ();
				}
			}
		}

		private IEnumerator EmptyLabelAfterDelay ()
		{
			const float seconds = 0.95f;
			yield return new WaitForSeconds (seconds);
			if (_countDownLabel != null)
			{
				_countDownLabel.text = string.Empty;
			}
		}
	}
}
