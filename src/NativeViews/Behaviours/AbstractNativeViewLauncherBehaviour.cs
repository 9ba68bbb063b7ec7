using UnityEngine;

namespace NativeViews.Behaviours
{
	/// <summary>
	/// Opens its native view on every LaunchView; each subclass says how.
	/// </summary>
	public abstract class AbstractNativeViewLauncherBehaviour : MonoBehaviour, INativeViewLauncher
	{
		public void LaunchView ()
		{
			OnLaunchView ();
		}

		protected abstract void OnLaunchView ();
	}
}
