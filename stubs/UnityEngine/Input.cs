// Stand-in for the Unity engine: Input, KeyCode, Gyroscope and DeviceOrientation, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
	}

	public enum DeviceOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
	}

	public class Gyroscope
	{
		public Quaternion attitude { get; internal set; } = Quaternion.identity;
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> _downFrames = new Dictionary<KeyCode, int>();
		static readonly Dictionary<KeyCode, int> _upFrames = new Dictionary<KeyCode, int>();

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; } = new Vector3(0f, -1f, 0f);
		public static Gyroscope gyro { get; } = new Gyroscope();

		/// True during the frame after the host pressed the key.
		public static bool GetKeyDown(KeyCode key) { return _downFrames.TryGetValue(key, out int f) && f == Time.frameCount; }

		/// True during the frame after the host released the key.
		public static bool GetKeyUp(KeyCode key) { return _upFrames.TryGetValue(key, out int f) && f == Time.frameCount; }

		// Host surface.
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		public static void SetAcceleration(Vector3 value) { acceleration = value; }
		public static void SetGyroAttitude(Quaternion value) { gyro.attitude = value; }
		public static void PressKey(KeyCode key) { _downFrames[key] = Time.frameCount + 1; }
		public static void ReleaseKey(KeyCode key) { _upFrames[key] = Time.frameCount + 1; }

		/// Frames count from 0 again after a reset, so presses from before it are forgotten.
		internal static void ForgetKeys() { _downFrames.Clear(); _upFrames.Clear(); }
	}
}
