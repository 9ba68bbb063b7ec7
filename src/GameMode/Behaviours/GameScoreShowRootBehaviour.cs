using UnityEngine;
namespace GameMode.Behaviours
{
    public class GameScoreShowRootBehaviour : GameShowRootBehaviour
    {

        [SerializeField]
        UILabel _label;

        /// <summary>
        /// Shows the current score at once, then follows each ScoreUpdated.
        /// </summary>
        public override void OnGameSet(Game _game)
        {
            _game.ScoreUpdated += HandleScoreUpdated;
            _label.text = _game.Score.ToString();
        }

        void HandleScoreUpdated(object sender, Game.ScoreUpdatedEventArgs e)
        {
            _label.text = e.Score.ToString();
        }
    }
}
