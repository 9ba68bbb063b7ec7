// Stand-in for the Unity engine: PlayerPrefs, in memory, written through to a file if the host names one.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Preferences are held in three typed dictionaries. Each Set first removes the key from all
	/// three, so a key keeps one type. After every change the whole store is rewritten as JSON to
	/// the file given by UseFile, unlike Unity, which writes on Save or at quit.
	/// </summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store _store = new Store();
		static string _file;

		/// Uses this file (read now if it exists; null for memory only) from now on.
		internal static void UseFile(string path)
		{
			_file = path;
			_store = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
		}

		public static bool HasKey(string key) { return _store.Ints.ContainsKey(key) || _store.Floats.ContainsKey(key) || _store.Strings.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return _store.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key) { return _store.Floats.TryGetValue(key, out float v) ? v : 0f; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return _store.Strings.TryGetValue(key, out string v) ? v : defaultValue; }

		public static void SetInt(string key, int value) { Remove(key); _store.Ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); _store.Floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); _store.Strings[key] = value; Save(); }

		static void Remove(string key)
		{
			_store.Ints.Remove(key);
			_store.Floats.Remove(key);
			_store.Strings.Remove(key);
		}

		static void Save()
		{
			if (_file != null)
				File.WriteAllText(_file, JsonSerializer.Serialize(_store));
		}
	}
}
