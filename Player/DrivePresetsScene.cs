// Stand-in for the engine's player (the start): DrivePresetsScene.
using Behaviours;

namespace Player
{
	/// <summary>
	/// The driving presets' toggles pair up as radio buttons, hard or soft floor and room or open area: a tap turns
	/// the other of its pair off, and a toggle that is on stays on when tapped.
	/// </summary>
	public static class DrivePresetsScene
	{
		public static void Build(ToggleClickBehaviour hard, ToggleClickBehaviour soft, ToggleClickBehaviour room, ToggleClickBehaviour open)
		{
			foreach (ToggleClickBehaviour toggle in new[] { hard, soft, room, open })
			{
				Scene.Set(toggle, "_untoggleOnClick", false);
			}
			Scene.Add<CustomToggleGroupBehaviour>(hard.gameObject, "_toggles", new[] { hard, soft });
			Scene.Add<CustomToggleGroupBehaviour>(room.gameObject, "_toggles", new[] { room, open });
		}
	}
}
