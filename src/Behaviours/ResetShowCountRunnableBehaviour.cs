/*
 * When run, sets each listed show-count behaviour back to its own InitialShowCount. A null array
 * is skipped, and so are null entries.
 */
using UnityEngine;

namespace Behaviours
{
    public class ResetShowCountRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private ShowByShowCountBehaviour[] _showCounts;

        public override void Run ()
        {
            if (this._showCounts != null)
            {
                foreach (var singleShowCount in this._showCounts)
                {
                    if (singleShowCount != null)
                    {
                        singleShowCount.SetShowCount(singleShowCount.InitialShowCount);
                    }
                }
            }
        }
    }
}
