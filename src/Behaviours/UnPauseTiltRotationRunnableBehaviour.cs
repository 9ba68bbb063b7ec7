/*
 * When run, clears IsPaused on the assigned tilt-rotation-by-drag behaviour so it responds to
 * drags again. It does nothing if the field is unassigned.
 */
using UnityEngine;

namespace Behaviours
{
    public class UnPauseTiltRotationRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private TiltRotationByDragBehaviour _tiltDragBehaviour;

        public override void Run ()
        {
            if (this._tiltDragBehaviour != null)
            {
                this._tiltDragBehaviour.IsPaused = false;
            }
        }
    }
}
