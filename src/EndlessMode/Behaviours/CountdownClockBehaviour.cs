/*
 * Shows the assigned game's remaining time as seconds and tenths each frame, doing nothing until a
 * Game is assigned.
 */
using UnityEngine;

namespace EndlessMode.Behaviours
{
    [RequireComponent (typeof (UILabel))]
    public class CountdownClockBehaviour : MonoBehaviour
    {
        [SerializeField]
        private UILabel _label;

        public GameMode.Game Game { private get; set; }

        void Update()
        {
            if (Game == null)
            {
                return;
            }
            float currentTime = Game.RemainingTime;
            int seconds = Mathf.FloorToInt(currentTime);
            // Tenths are truncated, not rounded: 12.37 gives 12 and 3, shown as "12.3"; 5.0 shows
            // as "05.0".
            int deciseconds = Mathf.FloorToInt((currentTime - seconds) * 10);

            string textString = string.Format("{0:00}.{1:0}", seconds, deciseconds);

            _label.text = textString;
        }
    }
}
