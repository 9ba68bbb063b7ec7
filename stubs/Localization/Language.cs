// Stand-in for the localization plugin's Language: English texts by key, read once from the strings sheet Data/Strings.txt (key=value lines) beside the game.
using System;
using System.Collections.Generic;
using System.IO;

public static class Language
{
	private static Dictionary<string, string> _texts;

	/// <summary>
	/// The text for the key, or an empty string when no sheet holds it.
	/// </summary>
	public static string GetAllSheets(string key)
	{
		if (_texts == null)
			_texts = Load(Path.Combine(AppContext.BaseDirectory, "Data", "Strings.txt"));
		string text;
		return _texts.TryGetValue(key, out text) ? text : string.Empty;
	}

	private static Dictionary<string, string> Load(string path)
	{
		var texts = new Dictionary<string, string>();
		foreach (string line in File.ReadAllLines(path))
		{
			int split = line.IndexOf('=');
			if (split > 0)
				texts[line.Substring(0, split)] = line.Substring(split + 1);
		}
		return texts;
	}
}
