/*
 * Abstract show root holding a Game; assigning Game stores it and then calls the subclass's
 * OnGameSet with the new value.
 */
using UnityEngine;
namespace GameMode.Behaviours
{
    public abstract class GameShowRootBehaviour : AbstractShowRootBehaviour<GameShowRootBehaviour>
    {
        private Game _game;

        public abstract void OnGameSet(Game game);

        public Game Game
        {
            get { return _game; }
            set
            {
                _game = value;
                OnGameSet(_game);
            }
        }
    }
}
