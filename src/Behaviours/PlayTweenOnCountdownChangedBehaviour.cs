/*
 * On each countdown change, rewinds the alpha tween and, for a nonzero count, plays it forward
 * again, so every tick restarts the fade.
 */
using UnityEngine;
using StuntCam.Behaviours;

namespace Behaviours
{
	public class PlayTweenOnCountdownChangedBehaviour : MonoBehaviour
	{
		[SerializeField]
		private CameramanCountdownBehaviour _countdown;
		[SerializeField]
		private UITweener _alphaTween;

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
			if (_alphaTween != null)
			{
				_alphaTween.ResetToBeginning ();
				// Example: a count of 3 resets the tween and plays it; a count of 0 only resets
				// it, leaving it at its start.
				if (e.CurrentCount == 0)
				{
					return;
				}
				_alphaTween.PlayForward ();
			}
		}
	}
}
