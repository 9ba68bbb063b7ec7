// Stand-in for the engine's player (the start): TutorialScene.
using Behaviours;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The drive scene's other lessons. A minute after the aim and drive lessons, the trick-mode tutorial: turn the
	/// phone sideways, a celebration, the trick pad, three spin demos each ended by a spin on the trick pad, then its
	/// summary on the trick label.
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
	}
}
