/*
 * Builds the Game once the trick controller reports it is initialized. The game gets the timer,
 * that controller and a fresh Summary, plus the configured duration. GameInitialized is then
 * raised so listeners can read Game. StartGame needs that event to have fired, since Game is null
 * until then.
 */
using System;
using UnityEngine;
using Drive;
namespace GameMode.Behaviours
{
    public class GameBehaviour : MonoBehaviour
    {
        [SerializeField]
        private TimerBehaviour _timer;
        [SerializeField]
        private float _gameDuration;
        [SerializeField]
        private TrickControlBehaviour _trickController;

        public Game Game { get; private set; }

        public event EventHandler<EventArgs> GameInitialized;
        // Use this for initialization

        private void Awake()
        {
            _trickController.TrickControllerInitialized += HandleTrickControllerInitialized;

        }

        void HandleTrickControllerInitialized(object sender, TrickControlBehaviour.TrickControllerEventArgs e)
        {
            var summary = new Summary();

            // Each initialization event replaces Game with a new instance.
            Game = new Game(_timer, e.TrickController, summary);
            Game.Duration = _gameDuration;
            if (GameInitialized != null)
            {
                GameInitialized(this, EventArgs.Empty);
            }
        }

        public void StartGame()
        {
            Game.Start();
        }
    }
}
