using UnityEngine;

namespace GameMode.Behaviours
{
	/// <summary>
	/// The StageView that corresponds to the Game logic.
	/// </summary>
	public class GameStageViewBehaviour : StagePresentation.Behaviours.AbstractStageViewBehaviour<GameShowRootBehaviour>
	{
		[SerializeField]
		private GameBehaviour _game;

		/// <summary>
		/// Handles the show root
		/// </summary>
		/// <param name="viewInstance"></param>
		protected override void OnShow(GameShowRootBehaviour viewInstance)
		{
			// Hands the shared Game instance to the shown view, so the view reads the same score
			// and summary the running game updates.
			viewInstance.Game = _game.Game;
		}
	}
}
