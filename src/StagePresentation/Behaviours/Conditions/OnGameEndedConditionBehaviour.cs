/*
 * Creates an OnGameEnded condition with no game attached and subscribes to the game behaviour's
 * GameInitialized event. When that event fires, the initialized Game is handed to the condition.
 */
using GameMode.Behaviours;
using UnityEngine;
using StagePresentation.Conditions;
using System;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnGameEndedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnGameEnded>
	{
		private global::StagePresentation.Conditions.OnGameEnded _condition;

		[SerializeField]
		private GameBehaviour _game;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			_game.GameInitialized += HandleGameInitialized;
			_condition = new global::StagePresentation.Conditions.OnGameEnded(0);
			return _condition;
		}

		private void HandleGameInitialized(object sender, EventArgs e)
		{
			// Reads _game.Game at event time, so the condition follows whichever game was most
			// recently initialized.
			_condition.Game = _game.Game;
		}
	}
}
