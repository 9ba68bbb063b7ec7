// Stand-in for the robot plugin: the bridge behaviour that carries the plugin's work on the frame loop, and its utilities.
using System;
using System.Collections;
using UnityEngine;

namespace SpheroUnityPlugin.Internal
{
	/// <summary>
	/// The robot's replies and the discovery steps run as coroutines on this object, which lives
	/// across scene loads; on iPhone a pause of the application is reported as its background state
	/// (the native bridge is iOS's).
	/// </summary>
	public class SpheroBridgeBehaviour : MonoBehaviour
	{
		private static SpheroBridgeBehaviour s_bridge;

		public event Action<bool> ApplicationBackgroundStateChanged;

		internal static void Run(IEnumerator routine)
		{
			SpheroBridgeBehaviour bridge = global::LazySingletonBehaviour<SpheroBridgeBehaviour>.Instance;
			if (bridge != null)
			{
				bridge.StartCoroutine(routine);
			}
		}

		/// <summary>
		/// Runs the action after the delay, or on the next frame for no delay; actions posted with the
		/// same delay run in the order posted.
		/// </summary>
		internal static void Post(float delay, Action action)
		{
			Run(After(delay, action));
		}

		internal static void StopAll()
		{
			if (s_bridge != null)
			{
				s_bridge.StopAllCoroutines();
			}
		}

		private static IEnumerator After(float delay, Action action)
		{
			yield return delay > 0f ? new WaitForSeconds(delay) : null;
			action();
		}

		private void Awake()
		{
			s_bridge = this;
			DontDestroyOnLoad(gameObject);
		}

		private void OnApplicationPause(bool paused)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer && ApplicationBackgroundStateChanged != null)
			{
				ApplicationBackgroundStateChanged(paused);
			}
		}
	}
}

namespace SpheroUnityPlugin.Utils
{
	/// <summary>
	/// The game's own singletons hold the instance, so there is one of each.
	/// </summary>
	public static class LazySingleton<T> where T : global::LazySingleton<T>, new()
	{
		public static T Instance
		{
			get { return global::LazySingleton<T>.Instance; }
		}
	}

	public static class LazySingletonBehaviour<T> where T : MonoBehaviour
	{
		public static T Instance
		{
			get { return global::LazySingletonBehaviour<T>.Instance; }
		}
	}

	public static class DLog
	{
		public enum LogLevel
		{
			Debug,
			Info,
			Warn,
			Error
		}

		public static LogLevel MinLogLevel { get; set; }
	}
}
