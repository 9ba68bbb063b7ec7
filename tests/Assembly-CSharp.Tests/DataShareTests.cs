/*
 * Runs a driver's phone, with its robot, and a camera's phone in one engine, and checks the
 * stunt-camera handshake between them. Play builds a single scene holding both sides, with the
 * driver's ask and share overlays as stages. It then hooks the camera's events so that each one
 * appends a word to _camera, and runs five seconds of frames. Each test taps overlay buttons by
 * name and compares the whole _camera log, the labels and the stored driver name.
 */
using System;
using System.Text;
using Behaviours;
using Connection.AppLifecycleMonitor;
using DataShare.Behaviours;
using SpheroUnityPlugin;
using SpheroUnityPlugin.ByteKeyValueShare;
using SpheroUnityPlugin.Platform.ByteKeyValueShare;
using StagePresentation.Behaviours;
using StagePresentation.Behaviours.Conditions;
using StagePresentation.Monitors;
using StuntCam.Behaviours;
using Tricks.ScoreStrategies.Behaviours;
using UnityEngine;
using Xunit;
using static Player.Scene;

/// <summary>
/// A driver's phone (its robot connected) and a camera's phone in one process, linked by the plugin's Central and Peripheral.
/// </summary>
public class DataShareTests : GameTest
{
	PeripheralDataShareControlBehaviour _driver;
	/// <summary>
	/// Starts empty so the handlers' += calls build the log; each entry ends in a space, which is
	/// why the expected strings end in one.
	/// </summary>
	string _camera = "";

	/// <summary>
	/// The driver: the camera's ask (AskLabel, YesButton, NoButton) on a camera's link, then on Yes the user info
	/// choice (GuestButton); trick names to the camera; the camera's countdown on Countdown. The camera phone, named
	/// "Camera Phone", looks for a driver; _camera logs what it hears.
	/// </summary>
	void Play(bool tutorialsPending)
	{
		// With true, the third test expects the driver to reject the camera without any tap.
		SettingsController.Instance.ShouldPlayTutorials = tutorialsPending;
		SystemInfo.deviceName = "Camera Phone";
		// Set by the scene builder, which runs inside LoadFirstScene, so the event subscriptions
		// must come after loading.
		CentralDataShareControlBehaviour camera = null;
		EngineHost.RegisterScene("Share", () =>
		{
			GameObject root = new GameObject("Connection");
			var connection = ConnectionRoot(root);
			var lifecycle = root.GetComponent<AppLifecycleStateMonitorBehaviour>();
			// Add sets the new component's private fields from name/value pairs; the driver is
			// kept in a field for Stage and for the second test.
			_driver = Add<PeripheralDataShareControlBehaviour>(root, "_lifecycleMonitor", lifecycle, "_connectionControl", connection);
			var names = Add<TrickNamesBehaviour>(root, "_baseTrickNames", new TrickNameTuple[0], "_countAdjectives", new string[0], "_heightAdjectives", new string[0]);
			var tricks = Add<TrickControlBehaviour>(root, "_trickNameBehaviour", names, "_scoreSaver", root.AddComponent<ScoreSaverBehaviour>(),
				"_connectionControl", connection, "_scoreStrategy", root.AddComponent<PointPerRotationScoreStrategyBehaviour>());
			Add<EnableTricksByOrientationBehaviour>(root, "_trickControl", tricks);
			// Sends the driver's trick names over the data share; the camera logs them from
			// notifications with key 0.
			Add<DataShareTrickNameListener>(root, "_trickControl", tricks, "_dataShareControl", _driver);
			// Writes the countdown value the camera sends into the Countdown label.
			Add<UpdateLabelOnCountdownChangedBehaviour>(root, "_countdown", Add<CameramanCountdownBehaviour>(root, "_dataShareControl", _driver),
				"_countDownLabel", Child(root, "Countdown").AddComponent<UILabel>());

			// The overlays are prefabs that the stages show, so AskLabel can't be found in a test
			// where the ask never appears.
			GameObject ask = EngineHost.NewPrefab("Ask"), share = EngineHost.NewPrefab("Share");
			UILabel label = Child(ask, "AskLabel").AddComponent<UILabel>();
			label.text = "{0} would like to film you";
			// Yes reports ClickedOption1 and No reports ClickedOption2; only ClickedOption1 starts
			// the share stage.
			SendEventOnClickBehaviour yes = Click(ask, "YesButton", ConditionResolution.ClickedOption1), no = Click(ask, "NoButton", ConditionResolution.ClickedOption2);
			SendEventOnClickBehaviour guest = Click(share, "GuestButton", ConditionResolution.Clicked), login = Click(share, "LoginButton", ConditionResolution.Clicked);
			// Each show root ends on the condition of either of its buttons, and it must be on the
			// prefab before Stage reads it.
			Add<CameramanPermissionShowRootBehaviour>(ask, "_yesButton", yes, "_noButton", no, "_label", label, "_defaultText", "A camera", "_endConditions", Ends(yes, no));
			Add<CameramanShareUserInfoShowRootBehaviour>(share, "_guestButton", guest, "_shareButton", login, "_endConditions", Ends(guest, login));
			// The ask stage starts when the driver reports a camera's link.
			StageBehaviour asking = Stage(ask, Add<OnCameraManConnectedConditionBehaviour>(root, "_dataShareController", _driver));
			Stage(share, Add<StageEndedConditionBehaviour>(root, "_stage", asking, "_expectedResolution", ConditionResolution.ClickedOption1));

			GameObject phone = new GameObject("CameraPhone");
			camera = Add<CentralDataShareControlBehaviour>(phone, "_userNameFilters", new UserNameFilter[] { Add<CharacterReplacementFilter>(phone, "_charactersToReplace", " ", "_charactersToInsert", "_") });
		});
		EngineHost.LoadFirstScene("Share");
		camera.ConnectionAwaitingResponse += (sender, e) => _camera += "asked ";
		camera.PeripheralAcceptedConnection += (sender, e) => _camera += "accepted ";
		camera.PeripheralDeniedConnection += (sender, e) => _camera += "denied ";
		camera.PeripheralConnectionRejected += (sender, e) => _camera += "rejected ";
		// Only notifications with key 0 are logged, decoded as text; in the first test that is the
		// trick name.
		LazySingleton<Central>.Instance.CentralReceivedNotification += (sender, e) => _camera += e.Key == 0 ? Encoding.Default.GetString(e.Value) + " " : "";
		// Five seconds at 30 frames a second let the robot connect and the camera find the driver
		// and ask.
		Frames(5f);
	}

	/// <summary>
	/// A button of the overlay, which reports the given resolution when clicked.
	/// </summary>
	static SendEventOnClickBehaviour Click(GameObject overlay, string name, ConditionResolution resolution)
	{
		// Each button gets its own MonitorReportedCondition that watches its click; Ends collects
		// these conditions for the overlay.
		GameObject go = Child(overlay, name);
		var click = go.AddComponent<SendEventOnClickBehaviour>();
		Add<MonitorReportedCondition>(go, "_monitor", click, "_resolution", resolution);
		return click;
	}

	static AbstractConditionBehaviour[] Ends(params SendEventOnClickBehaviour[] buttons)
	{
		return Array.ConvertAll(buttons, button => (AbstractConditionBehaviour)button.GetComponent<MonitorReportedCondition>());
	}

	StageBehaviour Stage(GameObject overlay, AbstractConditionBehaviour start)
	{
		GameObject go = new GameObject(overlay.name + "Stage");
		// Wraps the overlay's show root, so that must already be added, and _driver must already
		// be set.
		var view = Add<DataShareableStageViewBehaviour>(go, "_viewPrefab", overlay.GetComponent<AbstractShowRootBehaviour>(), "_dataShareControl", _driver);
		return Add<StageBehaviour>(go, "_view", view, "_startConditions", new[] { start });
	}

	static void Tap(string name)
	{
		// Clicks by message rather than by touch, then runs 0.2 seconds so the other phone sees
		// the effect.
		GameObject.Find(name).SendMessage("OnClick");
		Frames(0.2f);
	}

	[Fact]
	public void TheCameraAsksTheDriverGrantsThenTheDriversTricksReachTheCameraAndTheCamerasCountdownTheDriver()
	{
		Play(false);
		// The ask shows the camera's name after the camera's filter has run: "Camera Phone"
		// becomes "Camera_Phone".
		Assert.Equal("Camera_Phone", GameObject.Find("AskLabel").GetComponent<UILabel>().text);
		Tap("YesButton");
		Tap("GuestButton");
		Assert.Equal("asked accepted ", _camera);
		// Choosing Guest stores "Guest" as the last driver name.
		Assert.Equal("Guest", Encoding.Default.GetString(SettingsController.Instance.LastDriverNameBytes));

		// Robot notifications that the driver's trick control turns into the trick the camera
		// receives as "Drift".
		SimulatedRobot.SendOvalNotification(6, 1);
		SimulatedRobot.SendOvalNotification(6, 0);
		((ILinkManager)LazySingleton<Central>.Instance).SendMessage((byte)CameramanKeys.CountdownValue, new byte[] { 3 });
		// Lets the countdown sent by the camera's Central reach the driver's label.
		Frames(0.1f);
		Assert.Equal("asked accepted Drift ", _camera);
		Assert.Equal("3", GameObject.Find("Countdown").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ADenialEndsTheLinkAndTheCameraAsksNoMore()
	{
		Play(false);
		Tap("NoButton");
		// Two seconds for the denial to end the link on both phones.
		Frames(2f);
		Assert.Equal("asked denied ", _camera);
		Assert.Null(GameObject.Find("AskLabel"));
		Assert.False(_driver.StuntCamConnected);
	}

	[Fact]
	public void WhileTutorialsArePendingTheDriverRejectsTheCamera()
	{
		Play(true);
		// No tap is needed: the rejection happens during Play's five seconds, and the ask overlay
		// is never shown.
		Assert.Equal("asked rejected ", _camera);
		Assert.Null(GameObject.Find("AskLabel"));
	}
}
