// Stand-in for the engine's player (the start): MainMenuScene.
using MainMenu.Behaviours;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The main menu: a row of scrolling slots behind a touch area (MenuTouchArea). Dragging scrolls
	/// the row; tapping an item (DriveItem, GameItem) brings it to the centre, and tapping the centred
	/// item opens its scene.
	/// </summary>
	public static class MainMenuScene
	{
		public const string Name = "MainMenuScene";

		public static void Build()
		{
			Camera camera = Scene.UI("MenuUI");
			GameObject root = camera.transform.parent.gameObject;
			GameObject touchArea = Scene.Button(root, "MenuTouchArea", 0f, 0f, Screen.width, Screen.height);
			DragTouchBehaviour drag = Scene.Add<DragTouchBehaviour>(touchArea);
			UILabel information = Scene.Label(root, "InformationLabel", "", 0f, -250f);
			UILabel activeItem = Scene.Label(root, "ActiveItemLabel", "", 0f, 250f);
			LabelLocalizerBehavior localizer = activeItem.gameObject.AddComponent<LabelLocalizerBehavior>();

			GameObject slots = Scene.Child(root, "Slots");
			slots.transform.localPosition = new Vector3(0f, 0f, 10f);
			ScrollingSlotItemBehaviour[] items = { Item(slots, "DriveItem", "Drive your robot", "Drive"), Item(slots, "GameItem", "Do tricks against the clock", "Timed Game") };
			TweenAlpha flash = Scene.Child(root, "ScreenFlash").AddComponent<TweenAlpha>();
			flash.enabled = false;
			ScrollingSlotBehaviour slot = Scene.Add<ScrollingSlotBehaviour>(slots, "_slotSize", 300, "_camera", camera, "_items", items,
				"_screenFlasher", Scene.Add<FlashScreenBehaviour>(flash.gameObject, "_flashTweens", new UITweener[] { flash }), "_dragTouchBehaviour", drag);
			// The menu fades in, then its tween's onFinished sweeps the row over to the first item.
			TweenAlpha intro = Scene.Add<TweenAlpha>(Scene.Child(root, "MenuIntro"), "duration", 0.5f, "from", 0f, "to", 1f);
			intro.onFinished.Add(new EventDelegate(slot.AnimateOverAllItems));
			MenuOptionSelectedMonitorBehaviour selected = Scene.Add<MenuOptionSelectedMonitorBehaviour>(slots, "_scrollingSlot", slot, "_satisfyingSlotItems", items);
			RunRunnableOnMonitorReportedBehaviour run = Scene.Add<RunRunnableOnMonitorReportedBehaviour>(slots, "_monitor", selected);
			Scene.Add<UpdateMenuContextBehaviour>(slots, "_scrollingSlot", slot, "_informationLabel", information, "_activeItemLabel", activeItem, "_localizer", localizer, "_loadLevelRunnable", run);
			Scene.Add<ItemPressedStateBehaviour>(slots, "_slotControl", slot);
			Scene.Add<MenuSounds>(slots, "_scrollingSlotBehaviour", slot, "_itemChangedSound", Scene.Clip("menu item"));
		}

		/// <summary>
		/// A slot item whose context opens the drive scene.
		/// </summary>
		static ScrollingSlotItemBehaviour Item(GameObject slots, string name, string information, string title)
		{
			GameObject go = Scene.Button(slots, name, 0f, 0f, 280f, 280f);
			Scene.Label(go, name + "Title", title);
			TweenAlpha background = Scene.Child(go, "Background").AddComponent<TweenAlpha>();
			background.enabled = false;
			MenuContext context = new MenuContext
			{
				Information = information,
				InformationColor = new Color(1f, 1f, 1f, 1f),
				HighlightMessage = title,
				BackgroundTween = background,
				LoadLevelRunnable = Scene.Add<LoadLevelRunnableBehaviour>(go, "_levelToLoad", DriveScene.Name),
				ActiveButtonColor = new Color(1f, 1f, 1f, 1f),
				InactiveButtonColor = new Color(0.5f, 0.5f, 0.5f, 1f),
				ActiveIconColor = new Color(1f, 1f, 1f, 1f),
				InactiveIconColor = new Color(0.5f, 0.5f, 0.5f, 1f),
				PressSound = Scene.Clip("menu press")
			};
			return Scene.Add<ScrollingSlotItemBehaviour>(go, "_context", context, "_buttonSprite", go.AddComponent<UISprite>(), "_iconSprite", Scene.Child(go, "Icon").AddComponent<UISprite>());
		}
	}
}
