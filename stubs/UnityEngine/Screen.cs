// Stand-in for the Unity engine: Screen, SleepTimeout, TouchScreenKeyboard and QualitySettings.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		/// The host sets the screen size.
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class TouchScreenKeyboard
	{
		public static bool visible { get; set; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
