// Stand-in for the engine's player (the start): TutorialScene.
using Behaviours;
using MainMenu.Behaviours;
using StagePresentation.Behaviours;
using StagePresentation.Monitors;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The drive scene's other lessons. A minute after the aim and drive lessons, the trick-mode tutorial: turn the
	/// phone sideways, a celebration, the trick pad, three spin demos each ended by a spin on the trick pad, then its
	/// summary on the trick label. On the first drive while tutorials are on, the menu lesson (MenuLessonDoneButton,
	/// then ReplayLessonDoneButton); SkipTutorialsButton stops it, and ReplayTutorialsButton in the settings plays it
	/// again.
	/// </summary>
	public static class TutorialScene
	{
		public static void Build(ConnectionControlBehaviour control)
		{
			GameObject go = Scene.Root("TrickModeTutorial");
			Scene.Add<TrickModeTutorialFlowControllerBehaviour>(go, "_connectionControl", control, "_aimDriveTutorial", GameObject.Find("Lessons").GetComponent<AimDriveTutorialControlBehaviour>(),
				"_goToTrickModePrefab", DriveScene.Overlay("TrickModePrompt", "Turn your phone sideways for trick mode").AddComponent<ShowRootWithEventOnOrientationBehaviour>(),
				"_celebrationPrefab", PresentScene.Lesson("TrickModeCelebration", "Trick mode!"),
				"_thisIsTrickPadPrefab", PresentScene.Lesson("TrickPadLesson", "This is the trick pad: swipe on it for tricks"),
				"_swipeLiftDemo", Demo(go, "SwipeLift", "Swipe across the trick pad, then lift your finger"),
				"_swipePressDemo", Demo(go, "SwipePress", "Swipe across the trick pad and keep your finger down"),
				"_swipeMoveDemo", Demo(go, "SwipeMove", "Swipe across the trick pad and keep moving"),
				"_spinGestures", new[] { GameObject.Find("SpinLeft").GetComponent<SpinRunnableBehaviour>(), GameObject.Find("SpinRight").GetComponent<SpinRunnableBehaviour>() },
				"_summaryAnimation", Scene.Add<AfterEffectAnimation>(Scene.Child(go, "TrickModeSummary"), "totalFrames", 60, "PlayOnStart", false),
				"_summaryLabel", GameObject.Find("TrickHud").GetComponent<UpdateSummaryLabelsBehaviour>());

			go = Scene.Root("MenuLessonPresentation");
			SendEventOnClickBehaviour skip = GameObject.Find("SkipTutorialsButton").GetComponent<SendEventOnClickBehaviour>();
			PresentationBehaviour lesson = Scene.Add<PresentationBehaviour>(go, "_steps", new[] {
				Step(go, "MenuLesson", "The menu button (top right) holds the settings, the light themes and help", skip),
				Step(go, "ReplayLesson", "Replay tutorials, in the settings, plays the lessons again", skip) });
			// The settings panel's Replay tutorials button reports to the settings stage, which ends with HelpClicked.
			SendReportBehaviour replayed = go.AddComponent<SendReportBehaviour>();
			GameObject replay = Scene.FindPrefab("ReplayTutorialsButton");
			Scene.Add<RunRunnableOnMonitorReportedBehaviour>(replay, "_monitor", replay.GetComponent<SendEventOnClickBehaviour>(),
				"_optionalSerializedRunnable", Scene.Add<SendReportedRunnableBehaviour>(replay, "_reporter", replayed));
			GameObject stage = Scene.Child(go, "SettingsStage");
			StageBehaviour settings = Scene.Add<StageBehaviour>(stage, "_view", Scene.Add<StageViewBehaviour>(stage, "_viewPrefab", Scene.Prefab("SettingsStageView").AddComponent<ShowRootBehaviour>()),
				"_startConditions", new[] { Scene.Add<MonitorReportedCondition>(stage, "_monitor", replayed) },
				"_endConditions", new[] { Scene.Add<MonitorReportedCondition>(stage, "_monitor", replayed, "_resolution", ConditionResolution.HelpClicked) });
			ResetTutorialsBehaviour reset = Scene.Add<ResetTutorialsBehaviour>(go, "_pauseStage", settings);
			ConditionalPlayPresentationBehaviour play = Scene.Add<ConditionalPlayPresentationBehaviour>(go, "_presentation", lesson,
				"_preconditions", new[] { go.AddComponent<PlayTutorialSettingPresentationConditionBehaviour>() },
				"_conditions", new AbstractPresentationPlayConditionBehaviour[] { Scene.Add<DriveHasOcurredPlayConditionBehaviour>(go, "_joystick", GameObject.Find("Joystick").GetComponent<DragTouchBehaviour>()),
					Scene.Add<ReplayTutorialsSelectedPlayConditionBehaviour>(go, "_resetTutorials", reset) });
			Scene.Set(reset, "_conditionalPlayBehaviours", new[] { play });
		}

		/// <summary>
		/// A spin demo: its demonstration, the try-it prompt that waits for a spin, and the celebration.
		/// </summary>
		static TrickDemoTutorialFlowControllerBehaviour Demo(GameObject go, string name, string text)
		{
			return Scene.Add<TrickDemoTutorialFlowControllerBehaviour>(Scene.Child(go, name + "Demo"), "_demoRootPrefab", PresentScene.Lesson(name + "Demo", text),
				"_tryItRootPrefab", DriveScene.Overlay(name + "TryIt", "Your turn: spin").AddComponent<ShowRootWithGestureEventBehaviour>(),
				"_celebratePrefab", PresentScene.Lesson(name + "Celebration", "Nice spin!"));
		}

		/// <summary>
		/// A step of the lesson: its overlay, dismissed by its done button and cancelled by the skip button.
		/// </summary>
		static ClickDismissStepBehaviour Step(GameObject go, string name, string text, SendEventOnClickBehaviour skip)
		{
			ShowRootWithClickDismissBehaviour overlay = DriveScene.ClickDismiss(DriveScene.Overlay(name, text), name + "DoneButton");
			Scene.Set(overlay, "_cancelOnClickBehaviour", skip);
			return Scene.Add<ClickDismissStepBehaviour>(go, "_clickPrefab", overlay);
		}
	}
}
