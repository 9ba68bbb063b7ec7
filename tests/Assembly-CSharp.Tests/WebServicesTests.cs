/*
 * Runs game components against a local HTTP server on a free loopback port. The constructor routes
 * two host names to that server, writes the version and challenge JSON it serves to temp files,
 * and captures the robot. The interface Dispose undoes each of these steps. Each test builds its
 * objects through Load and Add, then polls with Wait until the log or a label shows the outcome.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Behaviours;
using Connection.AppLifecycleMonitor;
using Settings;
using SpheroUnityPlugin;
using StuntCam.Behaviours;
using UnityEngine;
using WebServices;
using Xunit;
using static Player.Scene;

/// <summary>
/// The app-update check, the weekly challenge and the robot-name push, against the web services' stand-in on a free port.
/// </summary>
public class WebServicesTests : GameTest, IDisposable
{
	readonly WebServer _server = new WebServer();
	readonly string _address;
	readonly string _version = Path.GetTempFileName();
	readonly string _challenge = Path.GetTempFileName();

	public WebServicesTests()
	{
		// Binding port 0 lets the OS choose a free port, which is read back and released so the
		// server can bind it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		_address = "http://127.0.0.1:" + port;
		// Both host names resolve to the local server, so components keep their configured URLs.
		WWW.HostMap["update.example"] = WWW.HostMap["api.example"] = _address;
		File.WriteAllText(_version, "{\"androidVersion\":\"2\",\"androidurl\":\"https://store.example/app\",\"androidrequired\":\"0\"}");
		File.WriteAllText(_challenge, "{\"result\":[{\"name\":\"Big Air\",\"description\":\"Film your highest jump\",\"end\":\"2030-01-31T12:00:00.000Z\","
			+ "\"prize_name\":\"Stickers\",\"challengetype\":{\"name\":\"Jump\"}}]}");
		_server.Start(port, _version, _challenge);
		CaptureRobot();
	}

	/// <summary>
	/// Runs GameTest's Dispose first, then clears what the constructor set up so the next test
	/// starts fresh.
	/// </summary>
	void IDisposable.Dispose()
	{
		Dispose();
		_server.Stop();
		WWW.HostMap.Clear();
		File.Delete(_version);
		File.Delete(_challenge);
	}

	/// <summary>
	/// Frames for half a second of real time, or until the condition holds: the server answers on its own thread.
	/// </summary>
	static void Wait(Func<bool> until)
	{
		// Allows at most 50 passes of one 1/30 s frame plus a 10 ms sleep. The condition is
		// checked before each pass, and with a condition of false all 50 passes run.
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
		// The served androidVersion is 2, so build 1 expects the update offer and build 2 does
		// not.
		AndroidJavaObject.Values["versionCode"] = build;
		Load(() => Add<AndroidVersionListener>(new GameObject("Version"), "m_versionChecker", new GameObject("Checker").AddComponent<VersionChecker>()));
		Wait(() => RobotLog.Contains("Update Available"));
		// The store link is expected to open only after OK is pressed, which the second assert
		// checks.
		Prime31.EtceteraAndroidManager.ClickAlertButton("OK");
		Assert.Equal(offered, RobotLog.Contains("[Android alert] Update Available"));
		Assert.Equal(offered, RobotLog.Contains("OpenURL: https://store.example/app"));
	}

	/// <summary>
	/// The challenge fetched (labels Name and End) once the objects are up.
	/// </summary>
	static void Challenge()
	{
		Load(() => Add<UpdateLabelWithChallengeBehaviour>(new GameObject("Labels"), "_nameLabel", new GameObject("Name").AddComponent<UILabel>(), "_endDateLabel", new GameObject("End").AddComponent<UILabel>(),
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
		// The name label starts empty, so any text means the response was applied.
		Wait(() => Text("Name") != "");
		Assert.Equal("Big Air", Text("Name"));
		Assert.Equal("Jan 31", Text("End"));
	}

	[Fact]
	public void WithoutTheServerTheChallengeIsNotShown()
	{
		// With the server stopped before loading, the challenge request gets an error and the
		// label stays empty.
		_server.Stop();
		Challenge();
		Wait(() => RobotLog.Contains("Error ="));
		Assert.Contains("GetWeeklyChallengeBehaviour+GetWeeklyChallenge: Error =", RobotLog);
		Assert.Equal("", Text("Name"));
	}

	/// <summary>
	/// The name push on the connection root, and the robot connected.
	/// </summary>
	static void NamePush()
	{
		Load(() =>
		{
			GameObject root = new GameObject("Connection");
			Add<OllieNameInSpheroVerseBehaviour>(root, "_connectionControl", ConnectionRoot(root));
		});
		// Five seconds of frames let the robot connect before a name is set.
		Frames(5f);
	}

	[Fact]
	public void ANameGivenToTheConnectedRobotReachesTheServerUnderItsId()
	{
		NamePush();
		SettingsController.Instance.OllieName = "Rolly";
		// A condition of false forces the full wait, giving the name push time to reach the
		// server.
		Wait(() => false);
		// The server keys the stored name by robot id, so reading it back proves the push used
		// that id.
		Assert.Equal("Rolly", new HttpClient().GetStringAsync(_address + "/api/v1/robots/0A0000000A01/name").Result);
	}

	[Fact]
	public void AfterTheRobotSleepsAndReconnectsANameIsPostedOnce()
	{
		NamePush();
		SimulatedRobot.Sleep();
		// Three seconds of frames allow the robot to reconnect after sleeping. A single matching
		// log line then shows that the reconnect did not add a second push.
		Frames(3f);
		SettingsController.Instance.OllieName = "Rolly";
		Wait(() => false);
		Assert.Single(RobotLog.Split('\n'), line => line.Contains("Sent name To SpheroVerse"));
	}
}
