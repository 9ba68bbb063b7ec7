/*
 * Keeps the linked show count raised while a game is running. The game's Started event steps the
 * count up and its Ended event steps it down. These handlers are attached in
 * HandleGameInitialized, where the Game is first read from GameBehaviour, and OnDestroy removes
 * every handler this behaviour added.
 */
using System;
using GameMode;
using GameMode.Behaviours;
using UnityEngine;

namespace Behaviours
{
    public class AddShowCountWhenGameModeIsPlayingBehaviour : MonoBehaviour
    {        
		[SerializeField]
        private GameBehaviour _gameBehaviour;

		[SerializeField]
        private ShowByShowCountBehaviour _showCount;

		private Game _game;
        
		private void Awake()
        {
            _gameBehaviour.GameInitialized += HandleGameInitialized;
        }

		private void OnDestroy()
		{
			if (_gameBehaviour != null)
			{
				_gameBehaviour.GameInitialized -= HandleGameInitialized;
			}
			if (_game != null)
			{
				_game.Started -= HandleStarted;
				_game.Ended -= HandleEnded;
			}
		}

		private void HandleGameInitialized (object sender, EventArgs e)
		{
			_game = _gameBehaviour.Game;
			_game.Started += HandleStarted;
        	_game.Ended += HandleEnded;
		}

        private void HandleEnded(object sender, System.EventArgs e)
		{
        	_showCount--;
        }

		private void HandleStarted(object sender, System.EventArgs e)
		{
			_showCount++;
		}
    }
}
