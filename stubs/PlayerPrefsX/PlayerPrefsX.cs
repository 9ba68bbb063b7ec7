// Stand-in for PlayerPrefsX: keeps a string array in PlayerPrefs as one string, the items joined by line breaks.
using UnityEngine;

public static class PlayerPrefsX
{
	public static string[] GetStringArray(string key)
	{
		string joined = PlayerPrefs.GetString(key, string.Empty);
		return joined.Length == 0 ? new string[0] : joined.Split('\n');
	}

	public static void SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, string.Join("\n", stringArray));
	}
}
