/*
 * Passes the assigned game to the countdown clock, which then starts displaying its remaining
 * time.
 */
using EndlessMode.Behaviours;
using UnityEngine;

namespace GameMode.Behaviours
{
    public class GameCountdownShowRootBehaviour : GameShowRootBehaviour
    {
        [SerializeField]
        private CountdownClockBehaviour _countdown;

        public override void OnGameSet(Game game)
        {
            _countdown.Game = game;
        }
    }
}
