/*
 * When run, pauses the assigned tilt-rotation-by-drag behaviour by setting its IsPaused flag. Run
 * reads the field without a null check, so the field must be assigned in the inspector.
 */
using UnityEngine;

namespace Behaviours
{
    public class PauseTiltRotationRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private TiltRotationByDragBehaviour _tiltDragBehaviour;
        
        public override void Run ()
        {
            _tiltDragBehaviour.IsPaused = true;
        }
    }
}
