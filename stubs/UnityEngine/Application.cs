// Stand-in for the Unity engine: Application (platform, level loads at the end of the frame) and RuntimePlatform.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		WSAPlayerX86 = 18,
		WSAPlayerX64 = 19,
		WSAPlayerARM = 20,
		WP8Player = 21,
	}

	public static class Application
	{

		/// Set by the host (EngineHost.SetPlatform).
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		public static bool isEditor { get; internal set; }
		/// A folder the host names (EngineHost.SetStreamingAssetsPath).
		public static string streamingAssetsPath { get; internal set; } = "StreamingAssets";
		public static int targetFrameRate { get; set; } = -1;

		/// At the end of the frame: destroys the objects not kept by DontDestroyOnLoad, then builds the scene.
		public static void LoadLevel(string name) { Loop.QueueLoad(name, false); }

		public static AsyncOperation LoadLevelAsync(string levelName) { return Loop.QueueLoad(levelName, false); }

		/// At the end of the frame: builds the scene beside the objects there are.
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Loop.QueueLoad(levelName, true); }

		/// No browser here: prints the address.
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}
}
