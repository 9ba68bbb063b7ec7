/*
 * Subscribes to a click source in Start and launches the configured native view on every click,
 * unsubscribing when destroyed.
 */
using NativeViews.Behaviours;
using UnityEngine;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// A behaviour to launch a native view upon clicking.
	/// </summary>
	public class LaunchNativeViewOnClickBehaviour : MonoBehaviour
	{
		[SerializeField]
		private SendEventOnClickBehaviour _onClickBehaviour;
		
		[SerializeField]
		private AbstractNativeViewLauncherBehaviour _nativeViewLauncher;
		
		private void Start ()
		{
			_onClickBehaviour.Clicked += HandleClicked;
		}
		
		private void OnDestroy ()
		{
			// The click source may already be destroyed at teardown, so it is checked before
			// unsubscribing.
			if (_onClickBehaviour != null) {
				_onClickBehaviour.Clicked -= HandleClicked;
			}
		}
		
		private void HandleClicked (object sender, System.EventArgs e)
		{
			_nativeViewLauncher.LaunchView ();
		}
	}
}
