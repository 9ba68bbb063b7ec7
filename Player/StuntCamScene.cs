// Stand-in for the engine's player (the start): StuntCamScene.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Behaviours;
using Connection.AppLifecycleMonitor;
using DataShare.Behaviours;
using MainMenu.Behaviours;
using Settings;
using SpheroUnityPlugin.ByteKeyValueShare;
using SpheroUnityPlugin.Platform.ByteKeyValueShare;
using SpheroUnityPlugin.Utils;
using StagePresentation.Behaviours;
using StagePresentation.Behaviours.Conditions;
using StagePresentation.Monitors;
using StuntCam.Behaviours;
using UnityEngine;
using WebServices;

namespace Player
{
	/// <summary>
	/// The web services' stand-in (started once; the game's hosts go to it), the app-update check, the robot-name push,
	/// the weekly challenge (ChallengeName, ChallengeDescription, ChallengeEnd) and the stunt cam. This phone drives: a
	/// camera's ask shows AskOverlay (AskYesButton, AskNoButton), then ShareOverlay (ShareGuestButton, ShareLoginButton);
	/// the camera's countdown shows on CountdownLabel and its recording as RecordingOverlay. CameraPhoneButton opens a
	/// camera phone in the same process (CameraPhone), once: it asks the driver (who refuses it while the tutorials are
	/// to play); CameraRecordButton counts down and records as its native view would, CameraTrickLabel shows the tricks it
	/// hears, and CameraCancelButton ends the filming.
	/// </summary>
	public static class StuntCamScene
	{
		static WebServer s_server;

		public static void Build(ConnectionControlBehaviour control, AppLifecycleStateMonitorBehaviour lifecycle, TrickControlBehaviour tricks, JoystickTouch joystick)
		{
			StartWebServices();
			GameObject go = Scene.Root("StuntCam");
			Scene.Add<AndroidVersionListener>(go, "m_versionChecker", go.AddComponent<VersionChecker>());
			Scene.Add<OllieNameInSpheroVerseBehaviour>(go, "_connectionControl", control);
			GetWeeklyChallengeBehaviour challenge = Scene.Add<GetWeeklyChallengeBehaviour>(go, "_GetWeeklyChallengeUrl", "https://api.example" + WebServer.ChallengePath);
			Scene.Add<UpdateLabelWithChallengeBehaviour>(go, "_challengeBehaviour", challenge, "_nameLabel", Scene.Label(go, "ChallengeName", "", 0f, -280f),
				"_descriptionLabel", Scene.Label(go, "ChallengeDescription", "", 0f, -310f), "_endDateLabel", Scene.Label(go, "ChallengeEnd", "", 0f, -340f));

			PeripheralDataShareControlBehaviour driver = Scene.Add<PeripheralDataShareControlBehaviour>(go, "_lifecycleMonitor", lifecycle, "_connectionControl", control);
			Scene.Add<DataShareTrickNameListener>(go, "_trickControl", tricks, "_dataShareControl", driver);
			Scene.Add<DataShareAirTrickListener>(go, "_trickControl", tricks, "_dataShareControl", driver);
			Scene.Add<DataShareDriftListener>(go, "_trickControl", tricks, "_dataShareControl", driver);
			Scene.Add<DataShareDragTouchListener>(go, "_dragTouch", joystick.GetComponent<DragTouchBehaviour>(), "_dataShareControl", driver);
			Scene.Add<VideoLoginCheckStatusBehaviour>(go, "_controlBehaviour", driver);
			Scene.Add<DisableObjectDuringStuntCamBehaviour>(go, "_objectToDisable", GameObject.Find("MenuButton"), "_dataShareControl", driver,
				"_supportedOrientations", new[] { DeviceOrientation.Portrait, DeviceOrientation.LandscapeLeft, DeviceOrientation.LandscapeRight });
			CameramanCountdownBehaviour countdown = Scene.Add<CameramanCountdownBehaviour>(go, "_dataShareControl", driver);
			Scene.Add<UpdateLabelOnCountdownChangedBehaviour>(go, "_countdown", countdown, "_countDownLabel", Scene.Label(go, "CountdownLabel", "", 0f, 100f));
			CameramanRecordingBehaviour recording = Scene.Add<CameramanRecordingBehaviour>(go, "_dataShareControl", driver);

			GameObject ask = Overlay("AskOverlay", "");
			SendEventOnClickBehaviour yes = Click(ask, "AskYesButton", -120f, ConditionResolution.ClickedOption1), no = Click(ask, "AskNoButton", 120f, ConditionResolution.ClickedOption2);
			Scene.Add<CameramanPermissionShowRootBehaviour>(ask, "_yesButton", yes, "_noButton", no, "_label", Scene.Label(ask, "AskLabel", "{0} would like to film you"), "_defaultText", "A camera",
				"_endConditions", new[] { yes.GetComponent<MonitorReportedCondition>(), no.GetComponent<MonitorReportedCondition>() });
			GameObject share = Overlay("ShareOverlay", "Share who you are with the camera?");
			SendEventOnClickBehaviour guest = Click(share, "ShareGuestButton", -120f, ConditionResolution.Clicked), login = Click(share, "ShareLoginButton", 120f, ConditionResolution.Clicked);
			Scene.Add<CameramanShareUserInfoShowRootBehaviour>(share, "_guestButton", guest, "_shareButton", login,
				"_endConditions", new[] { guest.GetComponent<MonitorReportedCondition>(), login.GetComponent<MonitorReportedCondition>() });
			StageBehaviour asking = Stage(go, ask, driver, Scene.Add<OnCameraManConnectedConditionBehaviour>(go, "_dataShareController", driver));
			Stage(go, share, driver, Scene.Add<StageEndedConditionBehaviour>(go, "_stage", asking, "_expectedResolution", ConditionResolution.ClickedOption1));
			Stage(go, Overlay("RecordingOverlay", "Recording"), null, Scene.Add<OnCameramanStartedRecordingConditionBehaviour>(go, "_recordingBehaviour", recording),
				Scene.Add<OnCameramanStoppedRecordingConditionBehaviour>(go, "_recordingBehaviour", recording), Scene.Add<OnStuntCamCancelledConditionBehaviour>(go, "_dataShare", driver));

			GameObject camera = Overlay("CameraPhone", "");
			CentralDataShareControlBehaviour central = Scene.Add<CentralDataShareControlBehaviour>(camera, "_userNameFilters",
				new UserNameFilter[] { Scene.Add<CharacterReplacementFilter>(camera, "_charactersToReplace", " ", "_charactersToInsert", "_") });
			Scene.Label(camera, "CameraTitle", "Camera phone", -300f, 330f);
			Scene.Add<CameraViewStandIn>(Scene.Button(camera, "CameraRecordButton", 0f, -300f), "_trickLabel", Scene.Label(camera, "CameraTrickLabel", "", -300f, 300f));
			GameObject cancel = Scene.Button(camera, "CameraCancelButton", 200f, -300f);
			Scene.Add<RunRunnableOnMonitorReportedBehaviour>(cancel, "_monitor", cancel.AddComponent<SendEventOnClickBehaviour>(),
				"_optionalSerializedRunnable", Scene.Add<SendCancellationNotificationRunnableBehaviour>(cancel, "_dataShareControl", central));
			AbstractConditionBehaviour asked = Scene.Add<OnAwaitingDriverResponseConditionBehaviour>(camera, "_dataShareDiscovery", central);
			AbstractConditionBehaviour accepted = Scene.Add<OnDriverAcceptedConnectionConditionBehaviour>(camera, "_dataShareDiscovery", central);
			AbstractConditionBehaviour denied = Scene.Add<OnDriverDeniedConnectionConditionBehaviour>(camera, "_dataShareDiscovery", central);
			AbstractConditionBehaviour rejected = Scene.Add<OnDriverConnectionRejectedConditionBehaviour>(camera, "_discoveryBehaviour", central);
			Stage(camera, Overlay("CameraAskingOverlay", "Asking the driver"), null, asked, accepted, denied, rejected);
			Stage(camera, Overlay("CameraAcceptedOverlay", "The driver said yes"), null, accepted, asked);
			Stage(camera, Overlay("CameraDeniedOverlay", "The driver said no"), null, denied, asked);
			Stage(camera, Overlay("CameraRejectedOverlay", "The driver can't be filmed yet"), null, rejected, asked);
			GameObject open = Scene.Button(go, "CameraPhoneButton", -200f, 300f);
			Stage(go, camera, null, Scene.Add<MonitorReportedCondition>(open, "_monitor", open.AddComponent<SendEventOnClickBehaviour>()));
		}

		/// <summary>
		/// On a free port of 127.0.0.1, serving the version and challenge files the Player carries.
		/// </summary>
		static void StartWebServices()
		{
			if (s_server != null)
			{
				return;
			}
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			string data = Path.Combine(AppContext.BaseDirectory, "Data", "WebServices");
			s_server = new WebServer();
			s_server.Start(port, Path.Combine(data, "version.json"), Path.Combine(data, "challenge.json"));
			WWW.HostMap["update.example"] = WWW.HostMap["api.example"] = "http://127.0.0.1:" + port;
			Console.WriteLine("web services at http://127.0.0.1:" + port + " serving " + data);
		}

		static GameObject Overlay(string name, string text)
		{
			GameObject go = Scene.Prefab(name);
			go.transform.localPosition = new Vector3(0f, 0f, -1f);
			if (text.Length > 0)
			{
				Scene.Label(go, name + "Text", text, 0f, 50f);
			}
			return go;
		}

		static SendEventOnClickBehaviour Click(GameObject overlay, string name, float x, ConditionResolution resolution)
		{
			GameObject go = Scene.Button(overlay, name, x, -120f, 160f, 80f);
			SendEventOnClickBehaviour click = go.AddComponent<SendEventOnClickBehaviour>();
			Scene.Add<MonitorReportedCondition>(go, "_monitor", click, "_resolution", resolution);
			return click;
		}

		/// <summary>
		/// A stage under the parent showing the overlay; a data-shareable overlay gets the driver's data share.
		/// </summary>
		static StageBehaviour Stage(GameObject parent, GameObject overlay, PeripheralDataShareControlBehaviour driver, AbstractConditionBehaviour start, params AbstractConditionBehaviour[] ends)
		{
			GameObject go = Scene.Child(parent, overlay.name + "Stage");
			AbstractShowRootBehaviour root = overlay.GetComponent<AbstractShowRootBehaviour>() ?? overlay.AddComponent<ShowRootBehaviour>();
			AbstractStageViewBehaviour view = driver == null ? Scene.Add<StageViewBehaviour>(go, "_viewPrefab", root) : Scene.Add<DataShareableStageViewBehaviour>(go, "_viewPrefab", root, "_dataShareControl", driver);
			return Scene.Add<StageBehaviour>(go, "_view", view, "_startConditions", new[] { start }, "_endConditions", ends);
		}
	}

	/// <summary>
	/// Plays the camera phone's native stunt cam view, which is not here: it shows the driver's tricks it hears and, when
	/// tapped, counts down 3, 2, 1 to the driver a second apart, then records for five seconds.
	/// </summary>
	sealed class CameraViewStandIn : MonoBehaviour
	{
		[SerializeField]
		UILabel _trickLabel;

		void Awake()
		{
			LazySingleton<Central>.Instance.CentralReceivedNotification += Heard;
		}

		void OnDestroy()
		{
			LazySingleton<Central>.Instance.CentralReceivedNotification -= Heard;
		}

		void Heard(object sender, ReceivedMessageEventArgs e)
		{
			if (e.Key == (byte)CameramanKeys.TrickName)
			{
				_trickLabel.text = "Filmed: " + Encoding.Default.GetString(e.Value);
			}
		}

		void OnClick()
		{
			StartCoroutine(Record());
		}

		IEnumerator Record()
		{
			for (int count = 3; count > 0; count--)
			{
				Send(CameramanKeys.CountdownValue, count);
				yield return new WaitForSeconds(1f);
			}
			Send(CameramanKeys.CountdownValue, 0);
			Send(CameramanKeys.RecordingStatus, 1);
			yield return new WaitForSeconds(5f);
			Send(CameramanKeys.RecordingStatus, 0);
		}

		static void Send(CameramanKeys key, int value)
		{
			((ILinkManager)LazySingleton<Central>.Instance).SendMessage((byte)key, new[] { (byte)value });
		}
	}
}
