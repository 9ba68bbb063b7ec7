/*
 * Condition wired after construction. Assigning Game subscribes to that game's Ended event, and
 * cleanup unsubscribes from the last assigned game.
 */
using System;
using GameMode;

namespace StagePresentation.Conditions {
	public class OnGameEnded : AbstractCondition {
		private Game _game;

		public OnGameEnded(int resolutionCode = 0) : base(resolutionCode) {
		}

		public Game Game {
			private get { return _game; }
			set {
				_game = value;
				_game.Ended += HandleEnded;
			}
		}

		private void HandleEnded(object sender, EventArgs e) {
			Evaluate();
		}
		
		protected override void CleanupConditions() {
			if (_game != null){
				_game.Ended -= HandleEnded;
			}
		}
	}
}
