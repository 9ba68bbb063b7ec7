// Stand-in for the engine's player (the start): BootScene.
using Behaviours;
using Connection.AppLifecycleMonitor;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The first scene: the persistent connection root (it also keeps the screen awake and counts the
	/// plays), then the loader that opens the platform's first scene.
	/// </summary>
	public static class BootScene
	{
		public const string Name = "BootScene";

		/// <summary>
		/// The firmware version the game carries; the simulated robot has the same.
		/// </summary>
		public const string FirmwareVersion = "1.0";

		public static void Build()
		{
			GameObject root = Scene.Root("ConnectionControl");
			AppLifecycleStateMonitorBehaviour lifecycle = Scene.Add<AppLifecycleStateMonitorBehaviour>(root);
			ConnectionStateMonitorBehaviour state = Scene.Add<ConnectionStateMonitorBehaviour>(root);
			FirmwareUpdaterBehaviour firmware = Scene.Add<FirmwareUpdaterBehaviour>(root, "_stateMonitor", state, "_firmwareVersion", FirmwareVersion);
			OvalInitializerBehaviour oval = Scene.Add<OvalInitializerBehaviour>(root);
			Scene.Add<ConnectionControlSingleton>(root, "_ovalInitializationBehaviour", oval, "_stateMonitor", state, "_appLifecycle", lifecycle, "_firmwareBehaviour", firmware);
			root.AddComponent<SetSleepTimeoutBehaviour>();
			root.AddComponent<IncrementPlayCountBehaviour>();
			Scene.Add<LoadInitialSceneForPlatform>(Scene.Root("LoadInitialScene"));
		}
	}
}
