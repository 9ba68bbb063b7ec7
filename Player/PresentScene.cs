// Stand-in for the engine's player (the start): PresentScene.
using AssemblyCSharp;
using StagePresentation.Behaviours;
using StagePresentation.Conditions;
using StagePresentation.Monitors;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The driving scene's lessons: once the robot is connected and not yet named, the naming panel (type into
	/// NameInput, then tap NameDoneButton); after the first connection sequence, the aim then the drive lesson,
	/// three seconds each.
	/// </summary>
	public static class PresentScene
	{
		/// <summary>
		/// The connection object must carry both ConnectionControlBehaviour, for the naming stage's
		/// start, and ConnectionFlowBehaviour, for the lessons.
		/// </summary>
		public static void Build(GameObject connection)
		{
			GameObject go = Scene.Root("Lessons");
			GameObject panel = Scene.Prefab("NamingPanel");
			Scene.Label(panel, "NamingTitle", "Name your robot", 0f, 100f);
			GameObject input = Scene.Button(panel, "NameInput", 0f, 0f, 400f, 60f);
			UILabel name = Scene.Label(input, "NameLabel");
			// UIInput writes into the name label, so text typed into NameInput shows there and
			// OllieNameBehaviour works on that same label.
			Scene.Add<UIInput>(input, "label", name);
			Scene.Add<OllieNameBehaviour>(input, "_label", name, "_labelLocalizer", name.gameObject.AddComponent<LabelLocalizerBehavior>());
			GameObject done = Scene.Button(panel, "NameDoneButton", 0f, -100f, 160f, 80f);
			// The panel's ShowRootBehaviour ends when the done button's click monitor reports; the
			// stage below fetches that same ShowRootBehaviour with GetComponent, so this Add must
			// come first.
			Scene.Add<ShowRootBehaviour>(panel, "_endConditions", new[] { Scene.Add<MonitorReportedCondition>(done, "_monitor", done.AddComponent<SendEventOnClickBehaviour>()) });
			GameObject stage = Scene.Child(go, "NamingStage");
			// The naming stage needs NameNotSavedCondition to hold, starts when the connection
			// control reports initialization, and runs SetOllieHasBeenNamed when it ends.
			Scene.Add<StageBehaviour>(stage, "_view", Scene.Add<StageViewBehaviour>(stage, "_viewPrefab", panel.GetComponent<ShowRootBehaviour>()),
				"_preconditions", new[] { stage.AddComponent<NameNotSavedConditionBehaviour>() },
				"_startConditions", new[] { Scene.Add<OnConnectionInitializedConditionBehaviour>(stage, "_initializationMonitor", connection.GetComponent<ConnectionControlBehaviour>()) },
				"_endRunnables", new[] { stage.AddComponent<SetOllieHasBeenNamedRunnableBehaviour>() });

			Scene.Add<AimDriveTutorialControlBehaviour>(go, "_connectionFlow", connection.GetComponent<ConnectionFlowBehaviour>(),
				"_aimTutorialPrefab", Lesson("AimLesson", "Aim: press the aim button and drag around it to turn your robot"),
				"_driveTutorialPrefab", Lesson("DriveLesson", "Drive: drag the joystick to roll"));
		}

		/// <summary>
		/// Each lesson is a prefab with its text 300 units below centre and a 90-frame
		/// AfterEffectAnimation on a child; the show root returned is the prefab the tutorial
		/// control receives.
		/// </summary>
		internal static ShowRootWithEventAfterAnimationBehaviour Lesson(string name, string text)
		{
			GameObject go = Scene.Prefab(name);
			Scene.Label(go, name + "Text", text, 0f, -300f);
			return Scene.Add<ShowRootWithEventAfterAnimationBehaviour>(go, "_animation", Scene.Add<AfterEffectAnimation>(Scene.Child(go, name + "Animation"), "totalFrames", 90));
		}
	}
}
