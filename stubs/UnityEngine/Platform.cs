// Stand-in for the Unity engine: SystemInfo, Handheld (records only) and the Android Java bridge (values the host sets).
using System;
using System.Collections.Generic;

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

	/// No Java here: calls do nothing; a call or field gives the value the host set for its name, else a new
	/// object where an object is asked for, else the default.
	public class AndroidJavaObject : IDisposable
	{
		/// Java values by field or method name, set by the host (e.g. the package's versionName and versionCode).
		public static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { }

		/// Calls that return nothing act on the device (finish, exit, start an activity): printed as "[Android] name(args)".
		public void Call(string methodName, params object[] args) { Print(methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Value<ReturnType>(methodName); }
		public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Value<ReturnType>(methodName); }
		public FieldType Get<FieldType>(string fieldName) { return Value<FieldType>(fieldName); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Value<FieldType>(fieldName); }
		public void Dispose() { }

		static void Print(string methodName, object[] args) { Console.WriteLine("[Android] " + methodName + "(" + string.Join(", ", args) + ")"); }

		static T Value<T>(string name)
		{
			if (Values.TryGetValue(name, out object value))
				return (T)value;
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
