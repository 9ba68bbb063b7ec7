using NativeViews.Behaviours;
using UnityEngine;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// A behaviour to launch a native view upon the ending of an animation.
	/// </summary>
	public class LaunchNativeViewOnAnimationEndedBehaviour : MonoBehaviour
	{
		[SerializeField]
		private AfterEffectAnimation
			_animation;
		
		[SerializeField]
		private AbstractNativeViewLauncherBehaviour _viewLauncher;

		private void Awake ()
		{
			// Subscribes in Awake, so the animation must be assigned in the inspector before the
			// scene loads.
			_animation.AnimationEnded += HandleAnimationEnded;
		}

		private void OnDestroy ()
		{
			// The null check covers the animation being destroyed first during scene teardown.
			if (_animation != null) {
				_animation.AnimationEnded -= HandleAnimationEnded;
			}
		}

		/// <summary>
		/// Handles the animation ended event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event args.</param>
		private void HandleAnimationEnded (object sender, AnimationEventArgs e)
		{
			_viewLauncher.LaunchView ();
		}
	}
}
