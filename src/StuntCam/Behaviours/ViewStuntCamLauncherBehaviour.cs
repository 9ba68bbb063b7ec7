using System.Collections;
using NativeViews.Behaviours;
using UnityEngine;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// A behaviour to launch the Stunt Cam native view.
	/// </summary>
	public class ViewStuntCamLauncherBehaviour : AbstractNativeViewLauncherBehaviour
	{
		protected override void OnLaunchView ()
		{
			//need to wait until the end of a frame otherwise images are null from last frame
			StartCoroutine (DelayedShowCamView ());
		}
		
		private IEnumerator DelayedShowCamView ()
		{
			// Waiting for the frame end lets the last frame's images be ready before the native
			// view reads them.
			yield return new WaitForEndOfFrame ();
			
			byte[] driverIdBytes = LazySingletonBehaviour<SettingsController>.Instance.LastDriverNameBytes;
			
			// A missing driver name is sent as an empty array with length 0 rather than null.
			if (driverIdBytes == null) {
				driverIdBytes = new byte[0];
			}
			
			_SVShowCamView (driverIdBytes, driverIdBytes.Length);
		}
		
		private static void _SVShowCamView (byte[] driverNameBytes, int length)
		{
		}
	}
}
