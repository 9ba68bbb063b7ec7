// Stand-in for the engine's player (the start): DarksideScene.
using System;
using System.Collections.Generic;
using System.IO;
using AssemblyCSharp;
using Behaviours;
using StagePresentation.Behaviours;
using StagePresentation.Behaviours.Conditions;
using StagePresentation.Conditions;
using StagePresentation.Monitors;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// A Darkside robot runs the Darkside program at each connection (PlayOrbBasicProgramOnDarksideConnectionBehaviour)
	/// and, not yet named, takes over once connected: the takeover text a word at a time, a stamp
	/// for each word and a horn for the last; then its naming panel. A name typed into DarksideNameInput is swapped
	/// for one of the evil names at the first try and kept at the next; the robot answers each name, pleased only by
	/// an evil one, and DarksideAcceptButton keeps the name (DarksideTryAgainButton clears it).
	/// </summary>
	public static class DarksideScene
	{
		/// <summary>
		/// Two stages sit under the Darkside root. The takeover stage starts when the Darkside
		/// connection reports it is initialized, but only while no name is saved. The naming stage
		/// starts once the takeover stage has ended. The takeover stage must be built first,
		/// because the naming stage's start condition holds a reference to it.
		/// </summary>
		public static void Build(ConnectionControlBehaviour control)
		{
			GameObject go = Scene.Root("Darkside");
			// The program text is read from the Data/ColorThemes folder beside the application
			// while the scene is being built. A missing file makes File.ReadAllText throw, which
			// stops the whole build.
			Scene.Add<PlayOrbBasicProgramOnDarksideConnectionBehaviour>(go, "_initializationMonitor", control,
				"_program", new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "ColorThemes", "darkside-connect.txt"))));
			GameObject takeover = DriveScene.Overlay("DarksideTakeover", "");
			// The string holds six hyphen-separated words. With a 1-second start and 0.5 seconds
			// per step, the sixth word would show at 1 + 5 × 0.5 = 3.5 seconds.
			UpdateLabelWithStringPartAfterDelayBehaviour words = Scene.Add<UpdateLabelWithStringPartAfterDelayBehaviour>(takeover, "_stringToParse", "YOUR-ROBOT-NOW-SERVES-THE-DARKSIDE",
				"_labelToUpdate", Scene.Label(takeover, "TakeoverLabel"), "_initialDelay", 1f, "_delayBetweenUpdates", 0.5f);
			// The sounds read the same string-part behaviour as the label, so each stamp and the
			// final horn stay in step with the text.
			Scene.Add<DarksideTakeoverSoundsBehaviour>(takeover, "_stringPartBehaviour", words, "_wordStampSound", Scene.Clip("word stamp"), "_darksideHorn", Scene.Clip("darkside horn", 2f));
			AnimationMonitorBehaviour played = Scene.Add<AnimationMonitorBehaviour>(takeover, "_animation", Scene.Add<AfterEffectAnimation>(Scene.Child(takeover, "TakeoverAnimation"), "totalFrames", 180));
			// The takeover overlay ends only when the monitor of its 180-frame animation reports.
			Scene.Add<ShowRootBehaviour>(takeover, "_endConditions", new[] { Scene.Add<MonitorReportedCondition>(takeover, "_monitor", played) });
			GameObject stage = Scene.Child(go, "DarksideTakeoverStage");
			StageBehaviour takeoverStage = Scene.Add<StageBehaviour>(stage, "_view", Scene.Add<StageViewBehaviour>(stage, "_viewPrefab", takeover.GetComponent<ShowRootBehaviour>()),
				"_preconditions", new[] { stage.AddComponent<NameNotSavedConditionBehaviour>() },
				"_startConditions", new[] { Scene.Add<OnDarksideConnectionInitializedConditionBehaviour>(stage, "_initializationMonitor", control) });

			GameObject panel = DriveScene.Overlay("DarksideNamingPanel", "Name me, if you dare");
			GameObject input = Scene.Button(panel, "DarksideNameInput", 0f, 100f, 400f, 60f);
			UILabel name = Scene.Label(input, "DarksideNameLabel");
			UIInput field = Scene.Add<UIInput>(input, "label", name);
			// The refusal fade is created disabled so it does not run when the panel appears. The
			// name behaviour receives it as its _notInMyHouseTween.
			TweenAlpha refused = Scene.Add<TweenAlpha>(input, "duration", 0.5f, "from", 0f, "to", 1f);
			refused.enabled = false;
			Scene.Add<DarksideOllieNameBehaviour>(input, "_label", name, "_labelLocalizer", name.gameObject.AddComponent<LabelLocalizerBehavior>(), "_notInMyHouseTween", refused,
				"_nameRobotKey", "name_robot_lowercase", "_notConnectedKey", "default_offline", "_maxTriesBeforeAllowingName", 0, "m_nameMaxByteLength", 32);
			UILabel response = Scene.Label(panel, "DarksideResponseLabel", "", 0f, 20f);
			// The evil names come from EvilNames.txt in the streaming assets, one name per line,
			// read at build time. Each Click call in these arguments also subscribes its button's
			// enabler to the field's submit, so those enablers are added before the two handlers
			// below.
			InfiniteDarksideNamingBehaviour naming = Scene.Add<InfiniteDarksideNamingBehaviour>(panel, "_nameInputField", field, "_responseDialogueLabel", response,
				"_suggestionLabel", Scene.Label(panel, "DarksideSuggestionLabel", "", 0f, -20f), "_responseLocalizer", response.gameObject.AddComponent<LabelLocalizerBehavior>(),
				"_negativeResponseKeys", new[] { "DARKSIDE_NAME_NO_1", "DARKSIDE_NAME_NO_2" }, "_positiveResponseKeys", new[] { "DARKSIDE_NAME_YES_1", "DARKSIDE_NAME_YES_2" },
				"_suggestionPhrases", new[] { "{0} would suit me better." }, "_names", File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "EvilNames.txt")),
				"_acceptButton", Click(panel, field, "DarksideAcceptButton", "Accept", -120f), "_tryAgainButton", Click(panel, field, "DarksideTryAgainButton", "Try again", 120f), "_promptAudio", new[] { Scene.Clip("darkside voice") });
			DarksideNameDialogueBehaviour dialogue = Scene.Add<DarksideNameDialogueBehaviour>(panel, "_activeDialogueLabel", Scene.Label(panel, "DarksideDialogueLabel", "", 0f, 150f), "_nameInputField", field,
				"_dialogues", new[] { Dialog("You call me {0}?", "{0}? Hah."), Dialog("{0}, then. Again.", "Once more: {0}?") });
			// Submit handlers run in the order they were added: the two button enablers first,
			// then the naming response, then the dialogue line. So each submit shows both buttons
			// before the texts change.
			field.onSubmit.Add(new EventDelegate(naming.SetDialogueText));
			field.onSubmit.Add(new EventDelegate(dialogue.SelectText));
			Scene.Add<ShowRootBehaviour>(panel, "_endConditions", new[] { Scene.Add<OnNamingCompleteConditionBehaviour>(panel, "_nameReporter", naming) });
			// The variable is reused here. The takeover stage stays reachable through
			// takeoverStage, which the start condition below needs.
			stage = Scene.Child(go, "DarksideNamingStage");
			Scene.Add<StageBehaviour>(stage, "_view", Scene.Add<StageViewBehaviour>(stage, "_viewPrefab", panel.GetComponent<ShowRootBehaviour>()),
				"_startConditions", new[] { Scene.Add<StageEndedConditionBehaviour>(stage, "_stage", takeoverStage) },
				"_endRunnables", new[] { stage.AddComponent<SetOllieHasBeenNamedRunnableBehaviour>() });
		}

		/// <summary>
		/// Each DarksideDialog gets its own copy of the alternative lines, one set for each
		/// exchange.
		/// </summary>
		static DarksideDialog Dialog(params string[] options)
		{
			return new DarksideDialog { DialogOptions = new List<string>(options) };
		}

		/// <summary>
		/// A button of the naming panel, shown once a name is submitted.
		/// </summary>
		static SendEventOnClickBehaviour Click(GameObject panel, UIInput field, string name, string text, float x)
		{
			GameObject go = Scene.Button(panel, name, x, -100f, 200f, 80f);
			Scene.Label(go, name + "Label", text);
			go.SetActive(false);
			// The enabler sits on the panel rather than on the hidden button. Each call adds its
			// own delegate, so a single submit enables both buttons.
			field.onSubmit.Add(new EventDelegate(Scene.Add<EnableGameObjectOnInputFieldSubmitBehaviour>(panel, "_objectToEnable", go).EnableObject));
			return go.AddComponent<SendEventOnClickBehaviour>();
		}
	}
}
