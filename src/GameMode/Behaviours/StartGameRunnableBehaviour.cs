using GameMode.Behaviours;
using UnityEngine;

namespace GameMode.Behaviours
{
	/// <summary>
	/// Starts the game
	/// </summary>
	public class StartGameRunnableBehaviour : AbstractRunnableBehaviour
	{
		#region Inspector

		[SerializeField]
		private GameBehaviour _game;

		#endregion

		/// <summary>
		/// Starts the game
		/// </summary>
		public override void Run()
		{
			_game.StartGame();
		}
	}
}
