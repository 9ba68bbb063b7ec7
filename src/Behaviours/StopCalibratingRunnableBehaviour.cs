/*
 * When run, tells the assigned drag-calibrate behaviour to stop calibration. Run does nothing if
 * the field is unassigned.
 */
using UnityEngine;

namespace Behaviours
{
    public class StopCalibratingRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private DragCalibrateBehaviour _dragCalibrate;
        public override void Run ()
        {
            if (this._dragCalibrate != null)
            {
                this._dragCalibrate.StopCalibration();
            }
        }
    }
}
