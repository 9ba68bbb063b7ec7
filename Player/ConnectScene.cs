// Stand-in for the engine's player (the start): ConnectScene.
using Behaviours;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The driving minigame shown during a firmware update, and the sound played while it runs:
	/// MinigameJoystick drives the avatar up from the floor; each flag (on the line straight above
	/// the avatar's start) scores 5 on the MinigameScore label.
	/// </summary>
	public static class ConnectScene
	{
		public static DrivingMinigameShowRootBehaviour Minigame(GameObject overlay)
		{
			GameObject stick = Scene.Button(overlay, "MinigameJoystick", 0f, -300f, 120f, 120f);
			JoystickTouch joystick = Scene.Add<JoystickTouch>(stick, "_dragBehaviour", stick.AddComponent<DragTouchBehaviour>(), "_puckObject", Scene.Child(stick, "MinigamePuck").transform,
				"_wheelRadius", 60f, "_puckRadius", 15f);
			GameObject floor = Scene.Child(overlay, "MinigameFloor", 0f, -300f);
			BoxCollider floorBox = floor.AddComponent<BoxCollider>();
			floorBox.size = new Vector3(Screen.width, 120f, 1f);
			floorBox.enabled = false;
			PlayArea area = Scene.Add<PlayArea>(Scene.Child(overlay, "MinigameArea"), "m_bottomCollider", floorBox);

			GameObject flag = Scene.Prefab("MinigameFlag");
			Scene.Add<Collectable>(flag, "m_points", 5);
			Scene.Label(flag, "FlagLabel", "flag +5");
			Square(flag);
			// As wide as the play area, so the spawner puts each flag on its centre line.
			flag.AddComponent<SpriteRenderer>().sprite = Sprite.Create(null, new Rect(0f, 0f, Screen.width, 200f), Vector2.zero);
			CollectableSpawning spawner = Scene.Add<CollectableSpawning>(area.gameObject, "m_collectablePrefab", flag.GetComponent<Collectable>(), "m_playArea", area);

			GameObject avatar = Scene.Child(overlay, "MinigameAvatar");
			Scene.Add<JoystickDrivenAvatar>(avatar, "m_joystick", joystick, "m_acceleration", 600f);
			Collector collector = avatar.AddComponent<Collector>();
			Square(avatar);
			Scene.Add<DrivingMinigameStarterBehaviour>(avatar, "_startingLocation", new Vector2(0f, -150f), "_ollieTransform", avatar.transform, "_collectableSpawner", spawner, "_collector", collector);
			UILabel score = Scene.Label(overlay, "MinigameScore", "Points: {0}", 0f, 300f);
			Scene.Add<ScoreLabel>(score.gameObject, "m_collector", collector);
			Scene.Add<PlaySoundOnFlagGrab>(score.gameObject, "m_collector", collector, "m_flagSound", Scene.Clip("flag"));
			Scene.Add<PlaySoundWhileFirmwareUpdatingBehaviour>(Scene.Root("FirmwareSound"), "m_clip", Scene.Clip("firmware updating", 4f), "m_loop", true, "m_newAudioSource", true);
			return overlay.AddComponent<DrivingMinigameShowRootBehaviour>();
		}

		/// <summary>
		/// A 2-D collider 40 pixels square.
		/// </summary>
		static void Square(GameObject go)
		{
			go.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-20f, -20f), new Vector2(20f, -20f), new Vector2(20f, 20f), new Vector2(-20f, 20f), new Vector2(-20f, -20f) };
		}
	}
}
