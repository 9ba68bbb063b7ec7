using NativeViews.Behaviours;
using StagePresentation;
using StagePresentation.Behaviours;
using UnityEngine;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// A behaviour to launch a native view upon the ending of a stage.
	/// </summary>
	public class LaunchNativeViewOnStageEndedBehaviour : MonoBehaviour
	{
		[SerializeField]
		private StageBehaviour
			_stage;
		
		[SerializeField]
		private AbstractNativeViewLauncherBehaviour _viewLauncher;

		private void Awake ()
		{
			// Every end of the stage launches the view, not just the first.
			_stage.Ended += HandleEnded;
		}

		private void OnDestroy ()
		{
			// The stage may already be destroyed on teardown, so unsubscribe only if it remains.
			if (_stage != null) {
				_stage.Ended -= HandleEnded;
			}
		}
		
		/// <summary>
		/// Handles the ended event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event args.</param>
		private void HandleEnded (object sender, StageEndedEventArgs e)
		{
			_viewLauncher.LaunchView ();
		}
	}
}
