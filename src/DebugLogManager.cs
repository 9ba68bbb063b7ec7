using UnityEngine;

/// <summary>
/// The game's logging front: every message goes out through Debug, warnings and errors as such.
/// </summary>
public static class DebugLogManager
{
	public enum LogLevel
	{
		Info,
		Error
	}

	public enum Category
	{
		None
	}

	public static void Log (string message, LogLevel level = LogLevel.Info, uint verbosity = 0)
	{
		if (level == LogLevel.Error) {
			Debug.LogError (message);
		} else {
			Debug.Log (message);
		}
	}

	public static void LogInfo (string format, params object[] args)
	{
		Debug.Log (string.Format (format, args));
	}

	public static void LogWarning (string message, Category category)
	{
		Debug.LogWarning (message);
	}

	public static void LogError (string message, Category category)
	{
		Debug.LogError (message);
	}
}
