using System;
using System.IO;
using Behaviours;
using Connection.AppLifecycleMonitor;
using SpheroUnityPlugin;
using UnityEngine;
using Xunit;
using static Player.Scene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and a fresh simulated robot: the engine and the robot are process-wide.
/// </summary>
public abstract class GameTest : IDisposable
{
	StringWriter _robot;
	TextWriter _console;

	protected GameTest()
	{
		EngineHost.Reset();
		SimulatedRobot.Reset();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		if (_robot != null)
		{
			Console.SetOut(_console);
		}
	}

	protected static void Frames(float seconds)
	{
		EngineHost.RunFor(seconds, 1f / 30f);
	}

	/// <summary>
	/// The objects are made as a scene file would make them: their Awake runs once all are made.
	/// </summary>
	protected static void Load(Action build)
	{
		EngineHost.RegisterScene("Test", build);
		EngineHost.LoadFirstScene("Test");
	}

	/// <summary>
	/// The boot scene's persistent connection root on the object: lifecycle and connection state monitors, the
	/// firmware updater (the robot's firmware is up to date) and the connection singleton.
	/// </summary>
	protected static void BootConnection(GameObject root)
	{
		AppLifecycleStateMonitorBehaviour lifecycle = root.AddComponent<AppLifecycleStateMonitorBehaviour>();
		ConnectionStateMonitorBehaviour state = root.AddComponent<ConnectionStateMonitorBehaviour>();
		FirmwareUpdaterBehaviour firmware = Add<FirmwareUpdaterBehaviour>(root, "_stateMonitor", state, "_firmwareVersion", SimulatedRobot.FirmwareVersion);
		Add<ConnectionControlSingleton>(root, "_ovalInitializationBehaviour", root.AddComponent<OvalInitializerBehaviour>(), "_stateMonitor", state, "_appLifecycle", lifecycle, "_firmwareBehaviour", firmware);
	}

	/// <summary>
	/// That root with Bluetooth discovery, and the scene's relay: the robot connects, and is found again after it sleeps.
	/// </summary>
	protected static ConnectionControlBehaviour ConnectionRoot(GameObject root)
	{
		BootConnection(root);
		AppLifecycleStateMonitorBehaviour lifecycle = root.GetComponent<AppLifecycleStateMonitorBehaviour>();
		Add<BluetoothDiscoveryBehaviour>(root, "_lifecycle", lifecycle, "_stateMonitor", root.GetComponent<ConnectionStateMonitorBehaviour>(),
			"_bluetoothStateMonitor", Add<BluetoothStateMonitorBehaviour>(root, "_lifecycleStateMonitor", lifecycle));
		return root.AddComponent<ConnectionControlBehaviour>();
	}

	/// <summary>
	/// Loads the connection (on a Connection object) and what the build makes for its relay, and lets the robot connect.
	/// </summary>
	protected static void PlayConnected(Action<ConnectionControlBehaviour> build)
	{
		Load(() => build(ConnectionRoot(new GameObject("Connection"))));
		Frames(5f);
	}

	/// <summary>
	/// The robot is found and connects, with no scene.
	/// </summary>
	protected static Ollie ConnectRobot()
	{
		RobotProvider.Instance.StartDiscovery(DiscoveryProtocol.BLE);
		Frames(3f);
		return SimulatedRobot.Robot;
	}

	/// <summary>
	/// From now until the test ends, what the simulated robot prints (the commands it receives) is kept.
	/// </summary>
	protected void CaptureRobot()
	{
		if (_robot == null)
		{
			_console = Console.Out;
			_robot = new StringWriter();
			Console.SetOut(_robot);
		}
	}

	/// <summary>
	/// All the robot has printed since the capture began.
	/// </summary>
	protected string RobotLog
	{
		get { return _robot.ToString(); }
	}

	/// <summary>
	/// What the robot prints while the action runs.
	/// </summary>
	protected string Received(Action action)
	{
		CaptureRobot();
		int start = _robot.GetStringBuilder().Length;
		action();
		return _robot.ToString().Substring(start);
	}
}
