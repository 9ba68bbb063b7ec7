using NativeViews.Behaviours;
using UnityEngine;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// A behaviour to launch a video editing view.
	/// </summary>
	public class LaunchNativeViewRunnableBehaviour : AbstractRunnableBehaviour
	{
		[SerializeField]
		private AbstractNativeViewLauncherBehaviour _nativeViewLauncher;
		
		public override void Run ()
		{
			// Running this launches the configured native view each time it is run.
			_nativeViewLauncher.LaunchView ();
		}
	}
}
