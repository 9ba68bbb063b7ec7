// Stand-in for the Unity engine: the host's side (scenes, frames, app events, platform), for the Player and the tests.
using System;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// The builder makes a scene's objects and sets their fields; Awake/OnEnable run after it returns.
		public static void RegisterScene(string name, Action builder) { Loop.Scenes[name] = builder; }

		/// Builds the first scene at once, as the engine does at start.
		public static void LoadFirstScene(string name) { Loop.LoadNow(name, false, null); }

		/// A GameObject outside the scene, as a prefab: never awake, found or updated; Instantiate makes live copies.
		/// Add children by parenting them to it before adding their components.
		public static GameObject NewPrefab(string name) { return new GameObject(name) { _isPrefab = true }; }

		/// Makes an asset loadable with Resources.Load(path, type).
		public static void RegisterResource(string path, Object asset) { Resources._assets[path] = asset; }

		/// One frame: Start, FixedUpdate, Update, coroutines, 2-D physics, LateUpdate, end-of-frame coroutines,
		/// then the destroys and level loads asked for; while the app is paused, only the time passes.
		public static void RunFrame(float deltaSeconds) { Loop.RunFrame(deltaSeconds); }

		/// Frames of the given step until the seconds have passed.
		public static void RunFor(float seconds, float step)
		{
			for (float t = 0f; t < seconds - step * 0.001f; t += step)
				Loop.RunFrame(step);
		}

		/// OnApplicationPause(paused) to every active behaviour; while paused, RunFrame only lets the time pass.
		public static void Pause(bool paused)
		{
			Loop.Paused = paused;
			Loop.Broadcast("OnApplicationPause", paused);
		}

		/// OnApplicationFocus(focused) to every active behaviour.
		public static void Focus(bool focused) { Loop.Broadcast("OnApplicationFocus", focused); }

		/// OnApplicationQuit to every active behaviour, then everything is destroyed (OnDisable, OnDestroy).
		public static void Quit()
		{
			Loop.Broadcast("OnApplicationQuit");
			Loop.DestroyAll();
		}

		public static void SetPlatform(RuntimePlatform platform, bool isEditor)
		{
			Application.platform = platform;
			Application.isEditor = isEditor;
		}

		public static void SetStreamingAssetsPath(string folder) { Application.streamingAssetsPath = folder; }

		/// PlayerPrefs are read from and written to this file; null keeps them in memory.
		public static void SetPlayerPrefsFile(string path) { PlayerPrefs.UseFile(path); }

		/// Destroys everything (OnDisable, OnDestroy) and clears the scenes, resources, prefs, time, platform, tilt and Java values.
		public static void Reset()
		{
			Loop.Reset();
			Resources._assets.Clear();
			PlayerPrefs.UseFile(null);
			Time.time = Time.deltaTime = Time.fixedTime = 0f;
			Time.frameCount = 0;
			SetPlatform(RuntimePlatform.Android, false);
			Application.streamingAssetsPath = "StreamingAssets";
			Application.targetFrameRate = -1;
			Input.SetAcceleration(new Vector3(0f, -1f, 0f));
			Input.ForgetKeys();
			AndroidJavaObject.Values.Clear();
		}
	}
}
