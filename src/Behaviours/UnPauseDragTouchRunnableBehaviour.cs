/*
 * When run, clears the pause flag on the assigned drag-touch behaviour. It does nothing if no
 * behaviour is assigned.
 */
using UnityEngine;

namespace Behaviours
{
    public class UnPauseDragTouchRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private DragTouchBehaviour _dragTouch;

        public override void Run ()
        {
            if (this._dragTouch != null)
            {
                this._dragTouch.IsPaused = false;
            }
        }
    }
}
