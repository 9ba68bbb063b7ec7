using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Behaviours;
using Connection.AppLifecycleMonitor;
using Settings;
using StuntCam.Behaviours;
using UnityEngine;
using WebServices;
using Xunit;

/// <summary>
/// The app-update check, the weekly challenge and the robot-name push, against the web services' stand-in on a free port.
/// </summary>
public class WebServicesTests : GameTest, IDisposable
{
	readonly WebServer _server = new WebServer();
	readonly string _address;
	readonly string _version = Path.GetTempFileName();
	readonly string _challenge = Path.GetTempFileName();
	readonly TextWriter _console = Console.Out;
	readonly StringWriter _screen = new StringWriter();

	public WebServicesTests()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		_address = "http://127.0.0.1:" + port;
		WWW.HostMap["update.example"] = WWW.HostMap["api.example"] = _address;
		File.WriteAllText(_version, "{\"androidVersion\":\"2\",\"androidurl\":\"https://store.example/app\",\"androidrequired\":\"0\"}");
		File.WriteAllText(_challenge, "{\"result\":[{\"name\":\"Big Air\",\"description\":\"Film your highest jump\",\"end\":\"2030-01-31T12:00:00.000Z\","
			+ "\"prize_name\":\"Stickers\",\"challengetype\":{\"name\":\"Jump\"}}]}");
		_server.Start(port, _version, _challenge);
		Console.SetOut(_screen);
	}

	void IDisposable.Dispose()
	{
		Dispose();
		Console.SetOut(_console);
		_server.Stop();
		WWW.HostMap.Clear();
		File.Delete(_version);
		File.Delete(_challenge);
	}

	/// <summary>
	/// Builds the objects as a scene does (they wake once built) and starts it.
	/// </summary>
	static void Play(Action build)
	{
		EngineHost.RegisterScene("Web", build);
		EngineHost.LoadFirstScene("Web");
	}

	static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T component = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
		}
		return component;
	}

	/// <summary>
	/// Frames for half a second of real time, or until the condition holds: the server answers on its own thread.
	/// </summary>
	static void Wait(Func<bool> until)
	{
		for (int i = 0; i < 50 && !until(); i++)
		{
			Frames(1f / 30f);
			Thread.Sleep(10);
		}
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void AnOlderAppIsOfferedTheUpdateWhichOpensTheStoreAndACurrentOneIsNot(int build, bool offered)
	{
		AndroidJavaObject.Values["versionCode"] = build;
		Play(() => Add<AndroidVersionListener>(new GameObject("Version"), "m_versionChecker", new GameObject("Checker").AddComponent<VersionChecker>()));
		Wait(() => _screen.ToString().Contains("Update Available"));
		Prime31.EtceteraAndroidManager.ClickAlertButton("OK");
		Assert.Equal(offered, _screen.ToString().Contains("[Android alert] Update Available"));
		Assert.Equal(offered, _screen.ToString().Contains("OpenURL: https://store.example/app"));
	}

	/// <summary>
	/// The challenge fetched (labels Name and End) once the objects are up.
	/// </summary>
	static void Challenge()
	{
		Play(() => Add<UpdateLabelWithChallengeBehaviour>(new GameObject("Labels"), "_nameLabel", new GameObject("Name").AddComponent<UILabel>(), "_endDateLabel", new GameObject("End").AddComponent<UILabel>(),
			"_challengeBehaviour", Add<GetWeeklyChallengeBehaviour>(new GameObject("Challenge"), "_GetWeeklyChallengeUrl", "https://api.example" + WebServer.ChallengePath)));
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	[Fact]
	public void TheChallengeLabelsShowTheChallengeTheServerHolds()
	{
		Challenge();
		Wait(() => Text("Name") != "");
		Assert.Equal("Big Air", Text("Name"));
		Assert.Equal("Jan 31", Text("End"));
	}

	[Fact]
	public void WithoutTheServerTheChallengeIsNotShown()
	{
		_server.Stop();
		Challenge();
		Wait(() => _screen.ToString().Contains("Error ="));
		Assert.Contains("GetWeeklyChallengeBehaviour+GetWeeklyChallenge: Error =", _screen.ToString());
		Assert.Equal("", Text("Name"));
	}

	[Fact]
	public void ANameGivenToTheConnectedRobotReachesTheServerUnderItsId()
	{
		Play(() =>
		{
			GameObject root = new GameObject("Connection");
			var lifecycle = root.AddComponent<AppLifecycleStateMonitorBehaviour>();
			var state = root.AddComponent<ConnectionStateMonitorBehaviour>();
			var firmware = Add<FirmwareUpdaterBehaviour>(root, "_stateMonitor", state, "_firmwareVersion", "1.0");
			Add<ConnectionControlSingleton>(root, "_ovalInitializationBehaviour", root.AddComponent<OvalInitializerBehaviour>(), "_stateMonitor", state, "_appLifecycle", lifecycle, "_firmwareBehaviour", firmware);
			Add<BluetoothDiscoveryBehaviour>(root, "_lifecycle", lifecycle, "_stateMonitor", state, "_bluetoothStateMonitor", Add<BluetoothStateMonitorBehaviour>(root, "_lifecycleStateMonitor", lifecycle));
			Add<OllieNameInSpheroVerseBehaviour>(root, "_connectionControl", root.AddComponent<ConnectionControlBehaviour>());
		});
		Frames(5f);
		SettingsController.Instance.OllieName = "Rolly";
		Wait(() => false);
		Assert.Equal("Rolly", new HttpClient().GetStringAsync(_address + "/api/v1/robots/0A0000000A01/name").Result);
	}
}
