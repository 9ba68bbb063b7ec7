/*
 * Each test builds a scene inside Load with the static Player.Scene helpers, which wire components
 * by pairing field names with values in Add and Set. Stage, Presentation, Step, Lesson, Proximity
 * and NameInput assemble the pieces. Time is advanced with Frames, and instantiated prefabs are
 * then found by name with their "(Clone)" suffix. The later tests start the whole game through
 * PlayerTests.StartGame and drive it by taps, swipes and simulated acceleration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Behaviours;
using Connection.AppLifecycleMonitor;
using SpheroUnityPlugin;
using StagePresentation.Behaviours;
using StagePresentation.Behaviours.Conditions;
using StagePresentation.Monitors;
using UnityEngine;
using Xunit;
using static Player.Scene;

/// <summary>
/// Naming the robot, the Darkside naming, stages, presentations and the aim/drive tutorial.
/// </summary>
public class PresentTests : GameTest
{
	[Fact]
	public void ATypedNameRenamesTheRobot()
	{
		UIInput input = NameInput<OllieNameBehaviour>();
		string named = null;
		SettingsController.Instance.OllieNamed += (sender, e) => named = e.Name;

		input.Type("Rolly");
		input.Submit();

		Assert.Equal("Rolly", SimulatedRobot.Name);
		Assert.Equal("Rolly", named);
	}

	[Fact]
	public void ANameIsRefusedWhenEmptyAndKeptToOneLineOf32Bytes()
	{
		UIInput input = NameInput<OllieNameBehaviour>();
		bool named = false;
		SettingsController.Instance.OllieNamed += (sender, e) => named = true;

		// Submitting with nothing typed raises no OllieNamed and leaves the robot's starting name.
		input.Submit();
		Assert.False(named);
		Assert.Equal("Robot-0A01", SimulatedRobot.Name);

		// The limit counts bytes, not characters. Forty 'a' keep 32, while 'é', two bytes in
		// UTF-8, keeps 16 of 20. The newline is dropped so the name stays on one line.
		input.Type(new string('a', 40));
		Assert.Equal(new string('a', 32), input.value);
		input.value = "";
		input.Type(new string('é', 20));
		Assert.Equal(new string('é', 16), input.value);
		input.value = "";
		input.Type("ab\ncd");
		Assert.Equal("abcd", input.value);
	}

	[Fact]
	public void DarksideNamingSwapsTypedNamesForEvilOnesUntilItsTriesRunOut()
	{
		// The evil names are read from the test data's streaming assets, the same list the naming
		// behaviour is expected to pick from.
		EngineHost.SetStreamingAssetsPath(Path.Combine(AppContext.BaseDirectory, "Data", "StreamingAssets"));
		string[] evil = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "EvilNames.txt"));
		// With _maxTriesBeforeAllowingName at 1, the first two submissions are swapped for evil
		// names and only the third keeps the typed name.
		UIInput input = NameInput<DarksideOllieNameBehaviour>("_maxTriesBeforeAllowingName", 1, "m_nameMaxByteLength", 32);

		for (int i = 0; i < 2; i++)
		{
			input.Type("Rolly");
			input.Submit();
			Assert.Contains(SimulatedRobot.Name, evil);
			input.value = "";
		}
		input.Type("Rolly");
		input.Submit();
		Assert.Equal("Rolly", SimulatedRobot.Name);
	}

	[Fact]
	public void AStageShowsOnItsStartAndEndsOnItsFirstEndConditionRunningItsRunnables()
	{
		Stages stages = BuildStages();
		int expiries = 0, ends = 0;
		// Both counters let the test check, after waiting well past the timer, that the timer
		// fires and the lesson ends only once.
		stages.Timer.Condition.Met += (sender, e) => expiries++;
		stages.Lesson.Ended += (sender, e) => ends++;
		// Nothing shows until the manual start condition is triggered.
		Frames(0.1f);
		Assert.Null(GameObject.Find("LessonView(Clone)"));

		stages.Start.StartCondition();
		Frames(1f);
		Assert.NotNull(GameObject.Find("LessonView(Clone)"));
		// The lesson's start runnable has turned tutorials off while it shows, and the end
		// runnable has not yet enabled trick summaries.
		Assert.False(SettingsController.Instance.ShouldPlayTutorials);
		Assert.False(SettingsController.Instance.ShouldPlayTrickSummaries);

		// By now the 2 s timer has ended the lesson. Trick summaries are on, and the
		// timer-resolution stage shows because the platform is not iPhone. The click stage and its
		// runnable stay idle.
		Frames(2f);
		Assert.Null(GameObject.Find("LessonView(Clone)"));
		Assert.True(SettingsController.Instance.ShouldPlayTrickSummaries);
		Assert.True(stages.AfterTimer.Stage.IsShowing);
		Assert.False(stages.AfterClick.Stage.IsShowing);
		Assert.False(stages.ClickRunnable.Ran);
		Frames(3f);
		Assert.Equal(1, expiries);
		Assert.Equal(1, ends);
	}

	[Fact]
	public void AStageEndedByItsViewsConditionPassesOnThatCode()
	{
		Stages stages = BuildStages();
		int ends = 0;
		stages.Lesson.Ended += (sender, e) => ends++;
		Frames(0.1f);
		stages.Start.StartCondition();
		Frames(0.1f);

		// A click on LessonDone meets the view's end condition with the Clicked resolution. The
		// click stage and runnable follow instead of the timer's.
		GameObject.Find("LessonDone").SendMessage("OnClick");
		// Waiting past the 2 s timer shows the lesson, already ended, does not end again on it.
		Frames(3f);

		Assert.Null(GameObject.Find("LessonView(Clone)"));
		Assert.True(stages.ClickRunnable.Ran);
		Assert.True(stages.AfterClick.Stage.IsShowing);
		Assert.False(stages.AfterTimer.Stage.IsShowing);
		Assert.Equal(1, ends);
	}

	[Fact]
	public void AnIphoneLosingFocusMeetsTheAppPausedCondition()
	{
		EngineHost.SetPlatform(RuntimePlatform.IPhonePlayer, false);
		StageBehaviour stage = null;
		Load(() =>
		{
			GameObject go = new GameObject("Paused");
			stage = Stage(go, EngineHost.NewPrefab("PausedView"), Add<OnAppPausedConditionBehaviour>(go, "_stateMonitor", go.AddComponent<AppLifecycleStateMonitorBehaviour>()), null, null, null);
		});
		Frames(0.1f);

		// On iPhone, losing focus counts as the app pausing, which starts the paused stage.
		EngineHost.Focus(false);

		Assert.True(stage.Stage.IsShowing);
	}

	[Fact]
	public void APresentationPlaysItsStepsInOrderOnceItsConditionsAreMet()
	{
		// Both presentations play on start, but only when the tutorials setting equals their flag,
		// so with the setting as the game starts it only Lesson plays.
		PresentationBehaviour lesson = null, unwanted = null;
		Load(() =>
		{
			lesson = Presentation("Lesson", true);
			unwanted = Presentation("Unwanted", false);
		});
		PresentationBehaviour.PresentationEndedEventArgs ended = null;
		lesson.Ended += (sender, e) => ended = e;
		Frames(0.1f);

		Assert.False(unwanted.HasPlayed);
		// Finishing the first step shows the second, and Ended comes only after the last step, not
		// cancelled.
		Click("LessonFirstDone");
		Assert.Null(GameObject.Find("LessonFirst(Clone)"));
		Assert.NotNull(GameObject.Find("LessonSecond(Clone)"));
		Assert.Null(ended);
		Click("LessonSecondDone");
		Assert.Null(GameObject.Find("LessonSecond(Clone)"));
		Assert.False(ended.WasCancelled);
	}

	[Fact]
	public void ACancelledStepEndsThePresentationAsCancelled()
	{
		PresentationBehaviour lesson = null;
		Load(() => lesson = Presentation("Lesson", true));
		PresentationBehaviour.PresentationEndedEventArgs ended = null;
		lesson.Ended += (sender, e) => ended = e;
		Frames(0.1f);

		// Cancel on the first step skips the second and ends the whole presentation as cancelled.
		Click("LessonFirstCancel");

		Assert.True(ended.WasCancelled);
		Assert.Null(GameObject.Find("LessonFirst(Clone)"));
		Assert.Null(GameObject.Find("LessonSecond(Clone)"));
	}

	[Fact]
	public void AfterTheFirstConnectionTheAimThenDriveTutorialPlaysToItsEnd()
	{
		AimDriveTutorialControlBehaviour tutorial = null;
		Load(() =>
		{
			GameObject go = new GameObject("Connection");
			ConnectionControlBehaviour control = ConnectionRoot(go);
			// The state monitor, firmware updater and Bluetooth monitor are taken from the object
			// after ConnectionRoot has set it up. The flow also gets prefabs for the background,
			// linked and proximity screens.
			ConnectionFlowBehaviour flow = Add<ConnectionFlowBehaviour>(go, "_connectionState", go.GetComponent<ConnectionStateMonitorBehaviour>(), "_firmwareUpdater", go.GetComponent<FirmwareUpdaterBehaviour>(),
				"_connectionControl", control, "_bluetoothState", go.GetComponent<BluetoothStateMonitorBehaviour>(), "_darkBackgroundPrefab", EngineHost.NewPrefab("Background").AddComponent<ShowRootBehaviour>(),
				"_linkedPrefab", EngineHost.NewPrefab("Linked").AddComponent<InstantiateLinkedPrefabBehaviour>(), "_proximityPrefab", Proximity());
			tutorial = Add<AimDriveTutorialControlBehaviour>(go, "_connectionFlow", flow, "_aimTutorialPrefab", Lesson("AimTutorial"), "_driveTutorialPrefab", Lesson("DriveTutorial"));
		});
		bool ended = false;
		tutorial.Ended += (sender, e) => ended = true;

		// By 6 s the first connection is through and the aim lesson shows. Each Lesson animation
		// runs two seconds, so 2 s later the drive lesson replaces it, and 2 s after that the
		// tutorial ends.
		Frames(6f);
		Assert.NotNull(GameObject.Find("AimTutorial(Clone)"));
		Assert.Null(GameObject.Find("DriveTutorial(Clone)"));
		Frames(2f);
		Assert.Null(GameObject.Find("AimTutorial(Clone)"));
		Assert.NotNull(GameObject.Find("DriveTutorial(Clone)"));
		Assert.False(ended);
		Frames(2f);
		Assert.Null(GameObject.Find("DriveTutorial(Clone)"));
		Assert.True(ended);
	}

	[Fact]
	public void TheTrickModeLessonMovesOnWhenThePhoneIsTurnedSideways()
	{
		TrickModeTutorialFlowControllerBehaviour trickMode = null;
		Load(() =>
		{
			GameObject go = new GameObject("TrickMode");
			// With _delay at 1 s, the sideways prompt is up 1.5 s after Show.
			trickMode = Add<TrickModeTutorialFlowControllerBehaviour>(go, "_delay", 1f, "_goToTrickModePrefab", EngineHost.NewPrefab("TurnSideways").AddComponent<ShowRootWithEventOnOrientationBehaviour>(),
				"_celebrationPrefab", Lesson("Celebration"), "_swipeLiftDemo", go.AddComponent<TrickDemoTutorialFlowControllerBehaviour>(),
				"_swipePressDemo", go.AddComponent<TrickDemoTutorialFlowControllerBehaviour>(), "_swipeMoveDemo", go.AddComponent<TrickDemoTutorialFlowControllerBehaviour>());
		});
		Frames(0.1f);

		trickMode.Show();
		Frames(1.5f);
		Assert.NotNull(GameObject.Find("TurnSideways(Clone)"));
		// Gravity along -x is the phone on its side, the orientation that moves the prompt on to
		// the celebration.
		Input.SetAcceleration(new Vector3(-1f, 0f, 0f));
		Frames(1f);

		Assert.Null(GameObject.Find("TurnSideways(Clone)"));
		Assert.NotNull(GameObject.Find("Celebration(Clone)"));
	}

	[Fact]
	public void ADarksideRobotTakesOverThenAnswersTwoTypedNamesFromTheSheetAndIsNamed()
	{
		SimulatedRobot.IsDarkside = true;
		List<string> sounds = new List<string>();
		Action<AudioSource, AudioClip> heard = (source, clip) => sounds.Add(clip.name);
		// Collects the names of clips played during the first 1.5 s of the game.
		AudioSource.Played += heard;
		PlayerTests.StartGame();
		Frames(1.5f);
		AudioSource.Played -= heard;
		Assert.Equal("DARKSIDE", GameObject.Find("TakeoverLabel").GetComponent<UILabel>().text);
		// Only stamp and horn clips are compared: five word stamps, then the horn, with other
		// sounds ignored.
		Assert.Equal(new[] { "word stamp", "word stamp", "word stamp", "word stamp", "word stamp", "darkside horn" }, sounds.FindAll(s => s == "word stamp" || s == "darkside horn"));
		Frames(2f);

		UIInput input = GameObject.Find("DarksideNameInput").GetComponent<UIInput>();
		UILabel answer = GameObject.Find("DarksideResponseLabel").GetComponent<UILabel>();
		input.Type("Rolly");
		// The first name is swapped for an evil one, and the response is one of the two YES lines
		// formatted with that evil name.
		input.Submit();
		Assert.Contains(SimulatedRobot.Name, File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "EvilNames.txt")));
		Assert.Contains(answer.text, Answers("DARKSIDE_NAME_YES_", SimulatedRobot.Name));
		// After Try Again the typed name is kept and a NO line with it is shown. Accept then
		// closes the panel and names the robot.
		UICamera.Tap(GameObject.Find("DarksideTryAgainButton"));
		input.Type("Rolly");
		input.Submit();
		Assert.Contains(answer.text, Answers("DARKSIDE_NAME_NO_", "Rolly"));
		UICamera.Tap(GameObject.Find("DarksideAcceptButton"));
		Frames(0.1f);

		Assert.Null(GameObject.Find("DarksideNamingPanel(Clone)"));
		Assert.Equal("Rolly", SimulatedRobot.Name);
		Assert.True(SettingsController.Instance.OllieHasBeenNamed);
	}

	[Fact]
	public void AMinuteAfterTheAimAndDriveLessonsTheTrickModeTutorialRunsFromThePromptToItsSummary()
	{
		PlayerTests.StartGame();
		int ended = 0;
		((TrickModeTutorialFlowControllerBehaviour)UnityEngine.Object.FindObjectOfType(typeof(TrickModeTutorialFlowControllerBehaviour))).Ended += (sender, e) => ended++;
		// The prompt has not appeared by 60 s but has by 70 s.
		Frames(60f);
		Assert.Null(GameObject.Find("TrickModePrompt(Clone)"));
		Frames(10f);
		Assert.NotNull(GameObject.Find("TrickModePrompt(Clone)"));

		Input.SetAcceleration(new Vector3(-1f, 0f, 0f));
		Frames(1f);
		Assert.Null(GameObject.Find("TrickModePrompt(Clone)"));
		Assert.NotNull(GameObject.Find("TrickModeCelebration(Clone)"));
		// 8.5 s after the celebration the first try-it demo shows. Each swipe on the trick pad
		// dismisses the current demo, and 6 s later the next one is up.
		Frames(8.5f);
		foreach (string demo in new[] { "SwipeLift", "SwipePress", "SwipeMove" })
		{
			Assert.NotNull(GameObject.Find(demo + "TryIt(Clone)"));
			Swipe("TrickPad");
			Assert.Null(GameObject.Find(demo + "TryIt(Clone)"));
			Frames(6f);
		}

		// The last swipe's spin is named on the label, and the tutorial raises Ended once.
		Assert.Equal("SUPER SPIN TRICK!", GameObject.Find("TrickName").GetComponent<UILabel>().text);
		Assert.Equal(1, ended);
	}

	[Fact]
	public void SkipTutorialsStopsTheMenuLessonAndReplayTutorialsInTheSettingsPlaysItAgain()
	{
		PlayerTests.StartGame();
		// Swiping the joystick brings up the menu lesson.
		Swipe("Joystick");
		Assert.NotNull(GameObject.Find("MenuLesson(Clone)"));

		// Skip removes the lesson and turns the tutorials setting off. Replay on the settings tab
		// brings the lesson back.
		Tap("SkipTutorialsButton");
		Assert.Null(GameObject.Find("MenuLesson(Clone)"));
		Assert.False(SettingsController.Instance.ShouldPlayTutorials);

		Tap("MenuButton");
		Tap("SettingsTab");
		Tap("ReplayTutorialsButton");
		Assert.NotNull(GameObject.Find("MenuLesson(Clone)"));
	}

	/// <summary>
	/// The sheet's answers of the key's two lines, for the name.
	/// </summary>
	static string[] Answers(string key, string name)
	{
		// Appending 1 and 2 to the key gives its two sheet lines, e.g. DARKSIDE_NAME_YES_1 and
		// DARKSIDE_NAME_YES_2. string.Format puts the name into each.
		return new[] { string.Format(Language.GetAllSheets(key + 1), name), string.Format(Language.GetAllSheets(key + 2), name) };
	}

	/// <summary>
	/// A swipe up the object, a frame a step (on the trick pad in landscape, a spin).
	/// </summary>
	static void Swipe(string name)
	{
		UICamera.Press(GameObject.Find(name));
		// Three drags of 70 pixels, one per 1/30 s, move the pointer 210 pixels up in about 0.1 s
		// before release.
		for (int i = 0; i < 3; i++)
		{
			Frames(1f / 30f);
			UICamera.Drag((Vector2)Input.mousePosition + new Vector2(0f, 70f));
		}
		UICamera.Release();
		// The extra second lets the swipe's results show before the caller checks.
		Frames(1f);
	}

	static void Tap(string name)
	{
		UICamera.Tap(GameObject.Find(name));
		Frames(0.1f);
	}

	/// <summary>
	/// A lesson whose animation plays for two seconds once shown.
	/// </summary>
	static ShowRootWithEventAfterAnimationBehaviour Lesson(string name)
	{
		GameObject prefab = EngineHost.NewPrefab(name);
		// The 60 total frames on the child animation are what make the two seconds.
		return Add<ShowRootWithEventAfterAnimationBehaviour>(prefab, "_animation", Add<AfterEffectAnimation>(Child(prefab, name + "Animation"), "totalFrames", 60));
	}

	static ProximityShowRootBehaviour Proximity()
	{
		GameObject prefab = EngineHost.NewPrefab("Proximity");
		// The signal does not play on start; the seeking behaviour plays it, scaled to a maximum
		// signal strength of 100.
		AfterEffectAnimation signal = Add<AfterEffectAnimation>(Child(prefab, "Signal"), "totalFrames", 100, "PlayOnStart", false);
		return Add<ProximityShowRootBehaviour>(prefab, "_seekingAnimation", Add<PlayAnimationWhileSeekingBehaviour>(prefab, "_animation", signal, "_maxSignalStrength", 100));
	}

	/// <summary>
	/// Handles on what BuildStages wires, so tests can trigger the start, count timer expiries and
	/// lesson endings, and see which follow-up stage shows.
	/// </summary>
	class Stages
	{
		public StageBehaviour Lesson, AfterTimer, AfterClick;
		public StartManuallyConditionBehaviour Start;
		public OnTimerExpiredConditionBehaviour Timer;
		public Runnable ClickRunnable;
	}

	/// <summary>
	/// Records that Run was called, to show the Clicked ending ran it.
	/// </summary>
	class Runnable : AbstractRunnableBehaviour
	{
		public bool Ran;

		public override void Run() { Ran = true; }
	}

	/// <summary>
	/// The lesson starts manually, shows its view (ended by a click on LessonDone), and ends on a 2 s timer; a stage
	/// follows each ending, the timer's only off the iPhone.
	/// </summary>
	static Stages BuildStages()
	{
		Stages s = new Stages();
		Load(() =>
		{
			GameObject go = new GameObject("Stages");
			GameObject view = EngineHost.NewPrefab("LessonView");
			GameObject done = Child(view, "LessonDone");
			// The view's own end condition is a click on LessonDone, resolving as Clicked.
			Add<ShowRootBehaviour>(view, "_endConditions", new AbstractConditionBehaviour[] { Add<MonitorReportedCondition>(done, "_monitor", done.AddComponent<SendEventOnClickBehaviour>(), "_resolution", ConditionResolution.Clicked) });
			s.Start = Add<StartManuallyConditionBehaviour>(go);
			s.Timer = Add<OnTimerExpiredConditionBehaviour>(go, "_timer", Add<TimerBehaviour>(go), "_time", 2f, "_resolution", ConditionResolution.TimerExpired);
			// The start runnable turns tutorials off; the end runnable enables trick summaries.
			s.Lesson = Stage(go, view, s.Start, s.Timer, Add<SetShouldPlayTutorialsRunnableBehaviour>(go, "_shouldPlayTutorials", false), Add<EnableTrickSummariesRunnableBehaviour>(go));
			s.AfterTimer = Stage(go, EngineHost.NewPrefab("AfterTimerView"), Add<StageEndedConditionBehaviour>(go, "_stage", s.Lesson, "_expectedResolution", ConditionResolution.TimerExpired), null, null, null);
			// _reverse makes this precondition hold on any platform but iPhone.
			Set(s.AfterTimer, "_preconditions", new AbstractConditionBehaviour[] { Add<ApplicationPlatformConditionBehaviour>(go, "_expectedPlatform", RuntimePlatform.IPhonePlayer, "_reverse", true) });
			s.AfterClick = Stage(go, EngineHost.NewPrefab("AfterClickView"), Add<StageEndedConditionBehaviour>(go, "_stage", s.Lesson, "_expectedResolution", ConditionResolution.Clicked), null, null, null);
			s.ClickRunnable = Add<Runnable>(go);
			// ClickRunnable runs only when the lesson ends with the Clicked resolution.
			Add<RunRunnableOnStageEndedBehaviour>(go, "_stage", s.Lesson, "_expectedResolution", ConditionResolution.Clicked, "_runnable", s.ClickRunnable);
		});
		return s;
	}

	static StageBehaviour Stage(GameObject go, GameObject view, AbstractConditionBehaviour start, AbstractConditionBehaviour end, AbstractRunnableBehaviour startRun, AbstractRunnableBehaviour endRun)
	{
		// The view needs a ShowRootBehaviour for StageViewBehaviour to show. Null end conditions
		// or runnables become empty arrays.
		if (view.GetComponent<ShowRootBehaviour>() == null)
		{
			view.AddComponent<ShowRootBehaviour>();
		}
		GameObject stage = Child(go, view.name + "Stage");
		return Add<StageBehaviour>(stage, "_view", Add<StageViewBehaviour>(stage, "_viewPrefab", view.GetComponent<ShowRootBehaviour>()),
			"_startConditions", new[] { start }, "_endConditions", end == null ? new AbstractConditionBehaviour[0] : new[] { end },
			"_startRunnables", startRun == null ? new AbstractRunnableBehaviour[0] : new[] { startRun },
			"_endRunnables", endRun == null ? new AbstractRunnableBehaviour[0] : new[] { endRun });
	}

	/// <summary>
	/// Two click-dismiss steps (NameFirst, NameSecond, each with Done and Cancel buttons), played on start when the
	/// tutorials setting is as given.
	/// </summary>
	static PresentationBehaviour Presentation(string name, bool playWhenTutorials)
	{
		GameObject go = new GameObject(name);
		PresentationBehaviour presentation = Add<PresentationBehaviour>(go, "_steps", new AbstractStepBehaviour[] { Step(go, name + "First"), Step(go, name + "Second") });
		// The tutorials setting is a precondition and play-on-start the condition, so the
		// presentation starts on load only when the setting matches.
		Add<ConditionalPlayPresentationBehaviour>(go, "_presentation", presentation,
			"_preconditions", new AbstractPresentationPlayConditionBehaviour[] { Add<PlayTutorialSettingPresentationConditionBehaviour>(go, "_playWhenTrue", playWhenTutorials) },
			"_conditions", new AbstractPresentationPlayConditionBehaviour[] { Add<PlayOnStartPlayConditionBehaviour>(go) });
		return presentation;
	}

	static ClickDismissStepBehaviour Step(GameObject go, string name)
	{
		GameObject prefab = EngineHost.NewPrefab(name);
		SendEventOnClickBehaviour done = Child(prefab, name + "Done").AddComponent<SendEventOnClickBehaviour>();
		SendEventOnClickBehaviour cancel = Child(prefab, name + "Cancel").AddComponent<SendEventOnClickBehaviour>();
		// The step's prefab gets Done and Cancel children that send click events to a
		// click-dismiss root.
		return Add<ClickDismissStepBehaviour>(go, "_clickPrefab", Add<ShowRootWithClickDismissBehaviour>(prefab, "_doneClickBehaviour", done, "_cancelOnClickBehaviour", cancel));
	}

	/// <summary>
	/// A connected robot and a name input with its label, as the settings screen has them.
	/// </summary>
	static UIInput NameInput<T>(params object[] fields) where T : MonoBehaviour
	{
		// The robot is connected first so the naming behaviour has one to rename.
		ConnectRobot();
		UIInput input = null;
		Load(() =>
		{
			GameObject go = new GameObject("NameInput");
			input = go.AddComponent<UIInput>();
			UILabel label = Label(go, "NameLabel");
			T naming = Add<T>(go, fields);
			Set(naming, "_label", label, "_labelLocalizer", label.gameObject.AddComponent<LabelLocalizerBehavior>());
			// Only the Darkside naming has a tween for a refused name.
			TweenAlpha tween = go.AddComponent<TweenAlpha>();
			if (naming is DarksideOllieNameBehaviour)
			{
				Set(naming, "_notInMyHouseTween", tween);
			}
		});
		// A tenth of a second lets the new behaviours start before the test types.
		Frames(0.1f);
		return input;
	}

	static void Click(string name)
	{
		// OnClick goes straight to the named object. The 0.1 s wait lets the step change show.
		GameObject.Find(name).SendMessage("OnClick");
		Frames(0.1f);
	}
}
