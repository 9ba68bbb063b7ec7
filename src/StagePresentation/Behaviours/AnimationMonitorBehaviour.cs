/*
 * Turns an animation ending into a monitor report. Awake subscribes to AnimationEnded, each ending
 * raises Reported, and OnDestroy unsubscribes only if the animation still exists.
 */
using System;
using UnityEngine;

namespace StagePresentation.Behaviours
{
	public class AnimationMonitorBehaviour : AbstractMonitorBehaviour
	{
		[SerializeField]
		private AfterEffectAnimation _animation;

		private void Awake()
		{
			_animation.AnimationEnded += HandleAnimationEnded;
		}

		private void OnDestroy()
		{
			if (_animation != null)
			{
				_animation.AnimationEnded -= HandleAnimationEnded;
			}
		}

		private void HandleAnimationEnded(object sender, AnimationEventArgs e)
		{
			OnReported(EventArgs.Empty);
		}
	}
}
