// Stand-in for the Unity engine: Time, driven by the frame loop.
namespace UnityEngine
{
	public static class Time
	{
		/// Seconds since the start, as of the current frame.
		public static float time { get; internal set; }
		/// The length of the current frame.
		public static float deltaTime { get; internal set; }
		/// The time of the (once a frame) FixedUpdate.
		public static float fixedTime { get; internal set; }
		/// Frames run so far, counting the current one.
		public static int frameCount { get; internal set; }
	}
}
