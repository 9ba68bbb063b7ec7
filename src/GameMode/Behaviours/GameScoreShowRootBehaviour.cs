/*
 * Shows the assigned game's score right away and rewrites the label with the score carried by each
 * later ScoreUpdated event.
 */
using UnityEngine;
namespace GameMode.Behaviours
{
    public class GameScoreShowRootBehaviour : GameShowRootBehaviour
    {

        [SerializeField]
        UILabel _label;

        public override void OnGameSet(Game game)
        {
            game.ScoreUpdated += HandleScoreUpdated;
            _label.text = game.Score.ToString();
        }

        void HandleScoreUpdated(object sender, Game.ScoreUpdatedEventArgs e)
        {
            _label.text = e.Score.ToString();
        }
    }
}
