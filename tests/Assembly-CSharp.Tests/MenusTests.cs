/*
 * Builds small menu scenes with the Player.Scene helpers and drives them with screen taps, key
 * presses and runs of frames. Build loads a scene and runs a tenth of a second before the test
 * acts. Tap presses and releases at an object's screen point, so every button that can be on
 * screen at the same time is given its own position. Overlays are prefabs that stages show, and
 * Shown lists the ones present, by name. The theme test captures what the simulated robot prints
 * and checks that the chosen theme is sent again after the robot sleeps and is found again.
 */
using System;
using System.Linq;
using Behaviours;
using MainMenu.Behaviours;
using SpheroUnityPlugin;
using StagePresentation.Behaviours;
using StagePresentation.Monitors;
using UnityEngine;
using Xunit;
using static Player.Scene;

/// <summary>
/// The main menu, the in-drive menu, the settings toggles and the colour themes, each in a scene built as a scene
/// file would hold it.
/// </summary>
public class MenusTests : GameTest
{
	[Fact]
	public void TheMainMenusActiveItemOpensTheDriveScene()
	{
		// Only DriveScene's builder sets this, so it is true only once that scene has been loaded.
		bool driveSceneBuilt = false;
		EngineHost.RegisterScene("DriveScene", () => driveSceneBuilt = true);
		GameObject drive = null;
		Build(() =>
		{
			GameObject root = UI();
			GameObject slots = Child(root, "Slots");
			slots.transform.localPosition = new Vector3(0f, 0f, 10f);
			// The item sits at the centre of the slot row, and the backdrop sits below it at y
			// -250, away from the item, so a tap on the backdrop never lands on the item.
			drive = Button(slots, "DriveItem", 0f, 0f, 280f, 280f);
			Button(slots, "Backdrop", 0f, -250f, 600f, 100f);
			var context = new MenuContext { HighlightMessage = "Drive", BackgroundTween = Child(drive, "Background").AddComponent<TweenAlpha>(),
				LoadLevelRunnable = Add<LoadLevelRunnableBehaviour>(drive, "_levelToLoad", "DriveScene", "_loadAsync", true) };
			var item = Add<ScrollingSlotItemBehaviour>(drive, "_context", context, "_buttonSprite", drive.AddComponent<UISprite>(), "_iconSprite", drive.AddComponent<UISprite>());
			// Sized to the whole screen, so any drag on the menu reaches the row's
			// DragTouchBehaviour.
			GameObject touch = Button(root, "TouchArea", 0f, 0f, Screen.width, Screen.height);
			var slot = Add<ScrollingSlotBehaviour>(slots, "_slotSize", 300, "_camera", Camera.main, "_items", new[] { item },
				"_screenFlasher", Add<FlashScreenBehaviour>(slots, "_flashTweens", new UITweener[0]), "_dragTouchBehaviour", touch.AddComponent<DragTouchBehaviour>());
			// The monitor reports only when the selected slot is one of the listed items, which
			// here is just the drive item.
			var selected = Add<MenuOptionSelectedMonitorBehaviour>(slots, "_scrollingSlot", slot, "_satisfyingSlotItems", new[] { item });
			var run = Add<RunRunnableOnMonitorReportedBehaviour>(slots, "_monitor", selected);
			UILabel title = Label(root, "Title");
			// run goes to UpdateMenuContextBehaviour together with the slot; the test relies on
			// the active item's LoadLevelRunnable being run when the selection monitor reports.
			Add<UpdateMenuContextBehaviour>(slots, "_scrollingSlot", slot, "_informationLabel", Label(root, "Info"),
				"_localizer", title.gameObject.AddComponent<LabelLocalizerBehavior>(), "_loadLevelRunnable", run);
		});
		// The menu's intro tween sweeps the row over to the first item, which becomes active.
		((ScrollingSlotBehaviour)UnityEngine.Object.FindObjectOfType(typeof(ScrollingSlotBehaviour))).AnimateOverAllItems();
		// One second for the intro tween to finish, so the drive item is active before any tap.
		Frames(1f);

		// A tap on the row's backdrop, off the items, only snaps the row.
		Tap("Backdrop");
		// Tapping the active item selects it, which should load DriveScene through the wiring
		// above.
		Tap(drive);

		Assert.True(driveSceneBuilt);
		// Slots belonged to the menu scene, so it is gone once DriveScene has replaced that scene.
		Assert.Null(GameObject.Find("Slots"));
	}

	[Fact]
	public void TheMenuShowsOnePanelAtATimeAndItsBackButtonClosesTheMenu()
	{
		Build(() =>
		{
			GameObject root = UI();
			GameObject bar = EngineHost.NewPrefab("MenuBar");
			// Tabs are placed at x = -300 + 200·i, so CustomizeTab is at -300, SettingsTab at -100
			// and HelpTab at 100, all at y 250, where no panel button lies.
			MenuItemButtonBehaviour[] tabs = new[] { "CustomizeTab", "SettingsTab", "HelpTab" }.Select((name, i) => Button(bar, name, -300f + 200f * i, 250f))
				.Select(tab => Add<MenuItemButtonBehaviour>(tab, "_spriteWidget", tab.AddComponent<ColorizableWidget>())).ToArray();
			GameObject settings = EngineHost.NewPrefab("SettingsPanel"), advanced = EngineHost.NewPrefab("AdvancedPanel"), customize = EngineHost.NewPrefab("CustomizePanel");
			// Each panel's buttons lie at x -300, 0 and 300 on Click's default y of -300; buttons
			// in different panels share these points, which works because only one panel is shown
			// at a time.
			var flow = Add<MenuFlowControlBehaviour>(bar, "_menuBar", Add<MenuBarButtonStateBehaviour>(bar, "_customizeButton", tabs[0], "_settingsButton", tabs[1], "_helpButton", tabs[2]),
				"_settingsPrefab", Add<ShowRootWithSettingsEventsBehaviour>(settings, "_backButton", Click(settings, "SettingsBack", -300f),
					"_replayTutorialsButton", Click(settings, "Replay", 0f), "_advancedSettingsButton", Click(settings, "Advanced", 300f)),
				"_advancedSettingsPrefab", Add<ShowRootAdvancedSettingsBehaviour>(advanced, "_backButton", Click(advanced, "AdvancedBack", -300f),
					"_disconnectButton", Click(advanced, "Disconnect", 0f), "_forceFirmwareUpdateButton", Click(advanced, "Firmware", 300f)),
				"_customizePrefab", Add<ShowRootWithClickDismissBehaviour>(customize, "_doneClickBehaviour", Click(customize, "CustomizeBack", -300f)));
			var menuBar = Add<ShowRootWithMenuBarDismissBehaviour>(bar, "_settingsStage", Child(bar, "Stage").AddComponent<StageBehaviour>(),
				"_advancedSettingsStage", Child(bar, "AdvancedStage").AddComponent<StageBehaviour>(), "_menuFlow", flow);
			// The menu button is at x 500, clear of every panel button, so it can be tapped again
			// once the menu is closed.
			Add<ShowSettingsFlowControllerBehaviour>(root, "_clickBehaviour", Click(root, "MenuButton", 500f), "_menuBarPrefab", menuBar, "_connection", ConnectionRoot(root));
		});

		Tap("MenuButton");
		// Shown sorts names alphabetically, so the expected strings follow that order, not the
		// order on screen.
		Assert.Equal("CustomizePanel MenuBar", Shown());
		Tap("SettingsTab");
		Assert.Equal("MenuBar SettingsPanel", Shown());
		Tap("Advanced");
		Assert.Equal("AdvancedPanel MenuBar", Shown());
		Tap("AdvancedBack");
		Assert.Equal("MenuBar SettingsPanel", Shown());
		Tap("SettingsBack");
		// The settings back button closes the whole menu, the bar included, not just the panel.
		Assert.Equal("", Shown());
		Tap("MenuButton");
		Assert.Equal("CustomizePanel MenuBar", Shown());
	}

	[Fact]
	public void OnceASceneLoaderIsGoneTheBackKeyReachesTheListenerBeforeIt()
	{
		bool consumed = false;
		GameObject loader = null;
		Build(() =>
		{
			// The listener is added in the builder, before the loader is created.
			LazySingletonBehaviour<BackButtonPressedBehaviour>.Instance.AddActionListener(() => consumed = true);
			loader = Add<LoadSceneOnBackButtonPressed>(new GameObject("Loader"), "_levelToLoad", "MainMenuScene").gameObject;
		});
		// Only the loader is destroyed; the check is that the listener added before it still gets
		// the Escape press.
		UnityEngine.Object.Destroy(loader);
		Input.PressKey(KeyCode.Escape);
		// The key is held for one tenth of a second of frames and then released, with frames after
		// the release too, so the press and the release each reach the behaviours.
		Frames(0.1f);
		Input.ReleaseKey(KeyCode.Escape);
		Frames(0.1f);

		Assert.True(consumed);
	}

	[Fact]
	public void TheSoundToggleSilencesTheSounds()
	{
		GameObject toggle = null;
		Build(() =>
		{
			toggle = Button(UI(), "SoundToggle", 0f, 0f);
			Add<SetSoundOnToggleBehaviour>(toggle, "_toggle", Add<ToggleClickBehaviour>(toggle, "_defaultStateRunnable", toggle.AddComponent<SoundToggleDefaultRunnableBehaviour>()));
		});
		int played = 0;
		Action<AudioSource, AudioClip> count = (source, clip) => played++;
		// Played is static, so the handler is removed in finally to keep it from counting sounds
		// in later tests.
		AudioSource.Played += count;
		try
		{
			AudioClip clip = Clip("beep", 0.1f);
			LazySingletonBehaviour<SoundPlayer>.Instance.PlaySound(clip);
			// The tap turns sound off, so only the play before it is counted.
			Tap(toggle);
			LazySingletonBehaviour<SoundPlayer>.Instance.PlaySound(clip);

			Assert.Equal(1, played);
			Assert.False(LazySingletonBehaviour<SettingsController>.Instance.HasSound);
		}
		finally
		{
			AudioSource.Played -= count;
		}
	}

	[Fact]
	public void ALoopingSoundWithNoFadeTimeIsGoneWithItsObject()
	{
		AudioListener listener = null;
		GameObject hum = null;
		Build(() =>
		{
			listener = new GameObject("Listener").AddComponent<AudioListener>();
			// m_fadeOut is set but no fade time is given; the test expects the looping sound to
			// end as soon as its object is gone.
			hum = Add<PlaySoundOnStart>(new GameObject("Hum"), "m_clip", Clip("hum"), "m_loop", true, "m_newAudioSource", true, "m_fadeOut", true).gameObject;
		});
		// The new AudioSource is put on the listener's object, not on Hum, so destroying Hum must
		// remove it from there.
		Assert.True(listener.GetComponent<AudioSource>().isPlaying);
		UnityEngine.Object.Destroy(hum);
		Frames(0.5f);

		// Compared with == because a destroyed component still has a reference that is not null.
		Assert.True(listener.GetComponent<AudioSource>() == null);
	}

	[Fact]
	public void TheOrientationLockHoldsUntilItIsReleased()
	{
		GameObject toggle = null;
		Build(() =>
		{
			toggle = Button(UI(), "LockOrientationToggle", 0f, 0f);
			var click = Add<ToggleClickBehaviour>(toggle, "_defaultStateRunnable", toggle.AddComponent<LockOrientationToggleDefaultRunnableBehaviour>());
			// Two behaviours share one toggle: this one locks LandscapeLeft when the toggle is on,
			// and the next one frees the orientation when it is off.
			Add<SetLockedOrientationOnToggleBehaviour>(toggle, "_toggle", click, "_orientation", LockOrientation.LandscapeLeft);
			Add<SetLockedOrientationOnToggleBehaviour>(toggle, "_toggle", click, "_orientation", LockOrientation.Free, "_toggleState", ToggleClickBehaviour.ToggleState.NotToggled);
		});
		// The orientation singleton is fetched once and read after each step.
		var orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
		Frames(0.5f);
		Assert.Equal(DeviceOrientation.Portrait, orientation.LastGoodOrientation);

		// The phone stays upright.
		Tap(toggle);
		Frames(1f);
		// Although the phone stays upright, the lock overrides the orientation reported after the
		// tap.
		Assert.Equal(DeviceOrientation.LandscapeLeft, orientation.LastGoodOrientation);

		Tap(toggle);
		Frames(1f);
		// The second tap turns the toggle off, which sets Free, so the upright phone reads
		// Portrait again.
		Assert.Equal(DeviceOrientation.Portrait, orientation.LastGoodOrientation);
	}

	[Fact]
	public void APresetThemeAndACustomColourReachTheRobotAndComeBackOnTheNextConnection()
	{
		Build(() =>
		{
			GameObject root = UI();
			ConnectionControlBehaviour control = ConnectionRoot(root);
			// The list holds default and fire; custom is kept separately and gets its own button.
			var list = Add<ColorThemeListBehaviour>(root, "_colorThemes", new[] { Theme("default"), Theme("fire") }, "_customTheme", Theme("custom"));
			Add<LoadColorThemeWhenInitializedBehavior>(root, "_connectionControl", control, "_colorThemeList", list);

			GameObject presets = EngineHost.NewPrefab("ThemePanel");
			SetThemeOnClickBehaviour[] buttons = list.ColorThemes.Concat(new[] { Theme("custom") }).Select((theme, i) =>
			{
				// Buttons are named by theme id and placed at x -300, -100 and 100 for default,
				// fire and custom, so Tap("fire") finds the fire button.
				SendEventOnClickBehaviour click = Click(presets, theme.ThemeIdentifier, -300f + 200f * i);
				return Add<SetThemeOnClickBehaviour>(click.gameObject, "_clickBehaviour", click, "_theme", theme);
			}).ToArray();
			Add<ColorThemeSelectShowRootBehaviour>(presets, "_themeButtons", buttons);

			GameObject custom = EngineHost.NewPrefab("CustomColorPanel");
			GameObject wheel = Button(custom, "ColorWheel", 0f, 100f, 300f, 300f);
			// The collider's radius of 150 is half the wheel's 300 width, so touches anywhere on
			// the wheel hit it.
			wheel.AddComponent<SphereCollider>().radius = 150f;
			var picker = Add<GetColorFromTouchHSBBehaviour>(wheel, "_bSlider", Button(custom, "BrightnessSlider", 0f, -150f, 400f, 40f).AddComponent<UISlider>(),
				"_sprite", Child(custom, "Swatch").AddComponent<UISprite>(), "_puck", Child(wheel, "Puck").AddComponent<UISprite>());
			var flashing = new ColorThemeModeToggle { Toggle = Button(custom, "FlashingToggle", -400f, -150f).AddComponent<UIToggle>(), Mode = new ColorThemeMode { IsFlashing = true } };
			Add<CustomThemeSelectShowRootBehaviour>(custom, "_customThemeMode", Add<CustomThemeModeToggleBehaviour>(custom, "_toggles", new[] { flashing }),
				"_customThemeColor", Add<SetCustomThemeColorBehaviour>(custom, "_colorPicker", picker));

			GameObject themeMenu = EngineHost.NewPrefab("ThemeMenu");
			// ThemesButton (x 300) and CustomColorButton (x 500) are at y 300, above the panels'
			// rows.
			Add<MenuBarShowRootBehaviour>(themeMenu, "_colorThemeView", ThemeStage(themeMenu, "ThemesButton", 300f, presets), "_customThemeView", ThemeStage(themeMenu, "CustomColorButton", 500f, custom));
			var view = Add<MenuBarStageViewBehaviour>(root, "_connectionControl", control, "_colorThemeList", list, "_viewPrefab", themeMenu.GetComponent<MenuBarShowRootBehaviour>());
			Add<StageBehaviour>(root, "_view", view, "_startConditions", new[] { Add<MonitorReportedCondition>(root, "_monitor", Click(root, "MenuButton", 500f)) });
		});
		CaptureRobot();
		// Three seconds for the robot to connect and receive the default theme's program.
		Frames(3f);
		Assert.Contains("robot <- useTheme(default);\nrobot <- launch();", RobotLog);

		Tap("MenuButton");
		Tap("ThemesButton");
		Tap("fire");
		Frames(1f);
		Assert.Contains("robot <- useTheme(fire);\nrobot <- launch();", RobotLog);
		// After the robot sleeps and is found again, the chosen theme must be sent again, followed
		// by startAim.
		Reconnect();
		Assert.EndsWith("robot <- useTheme(fire);\nrobot <- launch();\nrobot <- startAim();\n", Lines("useTheme", "launch", "startAim"));

		Tap("ThemesButton");
		Tap("custom");
		Tap("CustomColorButton");
		// Tap presses at the slider's centre.
		Tap("BrightnessSlider");
		Tap("FlashingToggle");
		Frames(1f);
		// The robot received the custom colour and mode after the custom theme's program.
		Assert.EndsWith("robot <- useTheme(custom);\nrobot <- launch();\nrobot <- setCustomThemeColor(127, 127, 127);\nrobot <- setCustomThemeMode(1, 0);\n",
			Lines("useTheme", "launch", "setCustomTheme"));
		Reconnect();
		// On reconnection the custom colour and mode are sent after startAim.
		Assert.EndsWith("robot <- useTheme(custom);\nrobot <- launch();\nrobot <- startAim();\nrobot <- setCustomThemeColor(127, 127, 127);\nrobot <- setCustomThemeMode(1, 0);\n",
			Lines("useTheme", "launch", "startAim", "setCustomTheme"));
	}

	/// <summary>
	/// The robot falls asleep, and the game finds it again.
	/// </summary>
	static void Reconnect()
	{
		// Sleep takes the robot offline; four seconds let discovery find it and reconnect.
		SimulatedRobot.Sleep();
		Frames(4f);
		Assert.True(SimulatedRobot.Robot.IsOnline);
	}

	/// <summary>
	/// The lines the robot received that hold one of the words, each ending in a newline.
	/// </summary>
	string Lines(params string[] words)
	{
		// Splitting a log that ends in a newline leaves an empty last piece, which matches no word
		// and is dropped. For example, with the words useTheme and launch, "robot <- startAim();"
		// is left out and the two matching lines are each followed by "\n".
		return string.Concat(RobotLog.Split('\n').Where(line => words.Any(line.Contains)).Select(line => line + "\n"));
	}

	static ColorTheme Theme(string id)
	{
		// The theme's program text is what the robot prints, so each theme shows up in the log as
		// useTheme(id).
		return new ColorTheme { ThemeIdentifier = id, DisplayName = id, OvalProgram = new TextAsset("useTheme(" + id + ");") };
	}

	/// <summary>
	/// A stage on the theme menu that shows a theme panel when the button of the given name is clicked.
	/// </summary>
	static ColorThemeStageViewBehaviour ThemeStage(GameObject themeMenu, string button, float x, GameObject panel)
	{
		// The stage object is a child of the theme menu, so it exists only while that menu is
		// shown.
		GameObject go = Child(themeMenu, button + "Stage");
		// Reads the panel's show root, so the panel must be built before this call.
		var view = Add<ColorThemeStageViewBehaviour>(go, "_viewPrefab", panel.GetComponent<AbstractColorThemeDependencyShowRootBehaviour>());
		var shown = Add<MonitorReportedCondition>(go, "_monitor", Click(themeMenu, button, x, 300f));
		Add<StageBehaviour>(go, "_view", view, "_startConditions", new[] { shown });
		return view;
	}

	/// <summary>
	/// The overlays shown, by name.
	/// </summary>
	static string Shown()
	{
		// Clone names lose "(Clone)" and are sorted, so the result doesn't depend on the order
		// objects are found in.
		return string.Join(" ", UnityEngine.Object.FindObjectsOfType<AbstractShowRootBehaviour>().Select(root => root.name.Replace("(Clone)", "")).OrderBy(name => name));
	}

	static void Build(Action build)
	{
		Load(build);
		// A tenth of a second of frames after loading, so the scene's first frames have run before
		// the test acts.
		Frames(0.1f);
	}

	static void Tap(string name)
	{
		Tap(GameObject.Find(name));
	}

	/// <summary>
	/// A finger goes down where the object is on screen (the touch goes to whatever is on top there), then up.
	/// </summary>
	static void Tap(GameObject go)
	{
		// The camera for the object's layer turns its world position into a screen point; whatever
		// is on top at that point gets the touch.
		UICamera.Press(NGUITools.FindCameraForLayer(go.layer).WorldToScreenPoint(go.transform.position));
		Frames(0.1f);
		UICamera.Release();
		Frames(0.1f);
	}

	/// <summary>
	/// The UI root with its camera.
	/// </summary>
	static GameObject UI()
	{
		return Player.Scene.UI("UI").transform.parent.gameObject;
	}

	static SendEventOnClickBehaviour Click(GameObject parent, string name, float x, float y = -300f)
	{
		// Buttons default to y -300, the row the panels' buttons share.
		return Button(parent, name, x, y).AddComponent<SendEventOnClickBehaviour>();
	}
}
