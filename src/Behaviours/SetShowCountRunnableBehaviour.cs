/*
 * When run, adds the configured amount to a show-count behaviour. Each Run adds it again, so three
 * runs with the default of 1 raise the count by 3.
 */
using UnityEngine;

namespace Behaviours
{
    public class SetShowCountRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private ShowByShowCountBehaviour _showByShowCount;
        [Tooltip("This is the amount of show count to add to the ShowByShowCountBehaviour. A negative value removes count.")]
        [SerializeField]
        private int _showCount = 1;

        public override void Run ()
        {
            this._showByShowCount.IncrementShowCount(this._showCount);
        }
    }
}
