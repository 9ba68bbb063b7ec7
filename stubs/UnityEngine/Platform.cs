// Stand-in for the Unity engine: SystemInfo, Handheld (records only) and the Android Java bridge (does nothing).
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		/// Set by the host; a phone's name and id.
		public static string deviceName { get; set; } = Environment.MachineName;
		public static string deviceUniqueIdentifier { get; set; } = Guid.NewGuid().ToString("N");
	}

	public enum FullScreenMovieControlMode
	{
		CancelOnInput = 2,
	}

	public enum FullScreenMovieScalingMode
	{
		None = 0,
		AspectFill = 2,
	}

	/// Records what the code asked of the device, for the host to show.
	public static class Handheld
	{
		public static string LastMovie { get; private set; }
		public static int VibrateCount { get; private set; }

		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			LastMovie = path;
		}

		public static void Vibrate() { VibrateCount++; }
	}

	/// No Java here: calls do nothing and return the default.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public FieldType Get<FieldType>(string fieldName) { return default(FieldType); }
		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
