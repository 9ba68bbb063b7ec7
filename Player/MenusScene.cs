// Stand-in for the engine's player (the start): MenusScene.
using System;
using System.IO;
using Behaviours;
using StagePresentation.Behaviours;
using StagePresentation.Monitors;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The drive scene's menu wiring (the menu bar closes with its panels; DisconnectButton disconnects),
	/// the sound toggle's default and colour, and the colour themes: the saved theme goes to the robot
	/// on each connection, and MenuButton also brings up, until the menu closes, ThemesButton (a button a
	/// theme: DefaultTheme, DarksideTheme, FireTheme, CustomTheme) and CustomColorButton (ColorWheel,
	/// BrightnessSlider, SolidToggle, FlashingToggle, SpeedToggle: one on at a time, CustomColorDoneButton).
	/// </summary>
	public static class MenusScene
	{
		public static void Build(ConnectionControlBehaviour control)
		{
			GameObject menu = GameObject.Find("Menu"), bar = Scene.FindPrefab("MenuBar");
			Scene.Set(bar.GetComponent<ShowRootWithMenuBarDismissBehaviour>(), "_menuFlow", bar.GetComponent<MenuFlowControlBehaviour>());
			GameObject disconnect = Scene.FindPrefab("DisconnectButton");
			Scene.Add<DisconnectOllieOnClickBehaviour>(disconnect, "_clickBehaviour", disconnect.GetComponent<SendEventOnClickBehaviour>());
			GameObject sound = Scene.FindPrefab("SoundToggle");
			Scene.Set(sound.GetComponent<ToggleClickBehaviour>(), "_defaultStateRunnable", sound.AddComponent<SoundToggleDefaultRunnableBehaviour>());
			Scene.Add<ToggleColorIfSoundEnabledBehaviour>(sound, "_widget", sound.GetComponent<UIWidget>(), "_enabledColor", new Color(0f, 1f, 0f, 1f), "_disabledColor", new Color(0.5f, 0.5f, 0.5f, 1f));

			ColorThemeListBehaviour list = Scene.Add<ColorThemeListBehaviour>(menu, "_colorThemes", new[] { Theme("default"), Theme("darkside"), Theme("fire") }, "_customTheme", Theme("custom"));
			Scene.Add<LoadColorThemeWhenInitializedBehavior>(menu, "_connectionControl", control, "_colorThemeList", list);

			GameObject presets = Panel("ThemePanel", "Pick a light theme");
			ColorTheme[] themes = { list.ColorThemes[0], list.ColorThemes[1], list.ColorThemes[2], list.GetColorLightTheme("custom") };
			SetThemeOnClickBehaviour[] buttons = new SetThemeOnClickBehaviour[themes.Length];
			MonitorReportedCondition[] picked = new MonitorReportedCondition[themes.Length];
			for (int i = 0; i < themes.Length; i++)
			{
				SendEventOnClickBehaviour click = Click(presets, themes[i].DisplayName + "Theme", -300f + 200f * i, 0f);
				buttons[i] = Scene.Add<SetThemeOnClickBehaviour>(click.gameObject, "_clickBehaviour", click, "_theme", themes[i]);
				picked[i] = Reported(click.gameObject, click);
			}
			Scene.Add<ColorThemeSelectShowRootBehaviour>(presets, "_themeButtons", buttons, "_endConditions", picked);

			GameObject custom = Panel("CustomColorPanel", "Touch the wheel for a colour; slide for brightness");
			GameObject wheel = Scene.Button(custom, "ColorWheel", 0f, 60f, 300f, 300f);
			wheel.AddComponent<SphereCollider>().radius = 150f;
			UISlider slider = Scene.Button(custom, "BrightnessSlider", 0f, -150f, 400f, 40f).AddComponent<UISlider>();
			GetColorFromTouchHSBBehaviour picker = Scene.Add<GetColorFromTouchHSBBehaviour>(wheel, "_bSlider", slider,
				"_sprite", Scene.Child(custom, "ColorSwatch", 300f, 60f).AddComponent<UISprite>(), "_puck", Scene.Child(wheel, "Puck").AddComponent<UISprite>());
			CustomThemeModeToggleBehaviour mode = Scene.Add<CustomThemeModeToggleBehaviour>(custom, "_toggles", new[] { ModeToggle(custom, "SolidToggle", -450f, new ColorThemeMode(), true),
				ModeToggle(custom, "FlashingToggle", -150f, new ColorThemeMode { IsFlashing = true }, false), ModeToggle(custom, "SpeedToggle", 150f, new ColorThemeMode { IsSpeedBased = true }, false) });
			SendEventOnClickBehaviour done = Click(custom, "CustomColorDoneButton", 400f, -300f);
			Scene.Add<CustomThemeSelectShowRootBehaviour>(custom, "_customThemeMode", mode, "_customThemeColor", Scene.Add<SetCustomThemeColorBehaviour>(custom, "_colorPicker", picker),
				"_endConditions", new[] { Reported(done.gameObject, done) });

			GameObject themeMenu = Scene.Prefab("ThemeMenu");
			themeMenu.transform.localPosition = new Vector3(560f, 0f, -1f);
			ColorThemeStageViewBehaviour presetView = Stage(themeMenu, "PresetThemeStage", presets, Click(themeMenu, "ThemesButton", 0f, 150f));
			ColorThemeStageViewBehaviour customView = Stage(themeMenu, "CustomThemeStage", custom, Click(themeMenu, "CustomColorButton", 0f, 50f));
			MenuBarShowRootBehaviour themeRoot = Scene.Add<MenuBarShowRootBehaviour>(themeMenu, "_colorThemeView", presetView, "_customThemeView", customView);
			GameObject go = Scene.Child(menu, "ThemeMenuStage");
			MenuBarStageViewBehaviour view = Scene.Add<MenuBarStageViewBehaviour>(go, "_connectionControl", control, "_colorThemeList", list, "_viewPrefab", themeRoot);
			SendReportBehaviour closed = go.AddComponent<SendReportBehaviour>();
			// The menu's closing reaches the stage as a report, as a hook on the settings flow's Ended would send it.
			menu.GetComponent<ShowSettingsFlowControllerBehaviour>().Ended += (sender, e) => closed.SendReport();
			Scene.Add<StageBehaviour>(go, "_view", view, "_startConditions", new[] { Reported(go, GameObject.Find("MenuButton").GetComponent<SendEventOnClickBehaviour>()) },
				"_endConditions", new[] { Reported(go, closed) });
		}

		/// <summary>
		/// A theme the game ships: its Oval program, from Data/ColorThemes.
		/// </summary>
		static ColorTheme Theme(string id)
		{
			string program = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "ColorThemes", id + ".txt"));
			return new ColorTheme { ThemeIdentifier = id, DisplayName = char.ToUpperInvariant(id[0]) + id.Substring(1), OvalProgram = new TextAsset(program) };
		}

		/// <summary>
		/// A stage on the theme menu that shows a theme panel when its button is clicked.
		/// </summary>
		static ColorThemeStageViewBehaviour Stage(GameObject themeMenu, string name, GameObject panel, SendEventOnClickBehaviour button)
		{
			GameObject go = Scene.Child(themeMenu, name);
			ColorThemeStageViewBehaviour view = Scene.Add<ColorThemeStageViewBehaviour>(go, "_viewPrefab", panel.GetComponent<AbstractColorThemeDependencyShowRootBehaviour>());
			Scene.Add<StageBehaviour>(go, "_view", view, "_startConditions", new[] { Reported(go, button) });
			return view;
		}

		/// <summary>
		/// A mode toggle of the custom panel; the three are one radio group.
		/// </summary>
		static ColorThemeModeToggle ModeToggle(GameObject custom, string name, float x, ColorThemeMode mode, bool on)
		{
			return new ColorThemeModeToggle { Toggle = Scene.Add<UIToggle>(Scene.Button(custom, name, x, -230f, 200f, 60f), "group", 1, "_value", on), Mode = mode };
		}

		static MonitorReportedCondition Reported(GameObject go, AbstractMonitorBehaviour monitor)
		{
			return Scene.Add<MonitorReportedCondition>(go, "_monitor", monitor);
		}

		/// <summary>
		/// A prefab panel in front of the menu's panels, with its title.
		/// </summary>
		static GameObject Panel(string name, string title)
		{
			GameObject go = Scene.Prefab(name);
			go.transform.localPosition = new Vector3(0f, 0f, -2f);
			Scene.Label(go, name + "Text", title, 0f, 250f);
			return go;
		}

		static SendEventOnClickBehaviour Click(GameObject parent, string name, float x, float y)
		{
			GameObject go = Scene.Button(parent, name, x, y, 160f, 80f);
			Scene.Label(go, name + "Label", name);
			return go.AddComponent<SendEventOnClickBehaviour>();
		}
	}
}
