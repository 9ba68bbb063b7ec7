using NativeViews.Behaviours;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// A behaviour to launch the view video native view.
	/// </summary>
	public class ViewVideosLauncherBehaviour : AbstractNativeViewLauncherBehaviour
	{
		protected override void OnLaunchView ()
		{
			// Launches the native videos screen each time the view is requested.
			DebugLogManager.Log ("ViewVideosLauncherBehaviour+Showing Videos Native",
				DebugLogManager.LogLevel.Info, 1);
				
			_SVShowVideosView ();
		}
		
		private static void _SVShowVideosView ()
		{
		}
	}
}
