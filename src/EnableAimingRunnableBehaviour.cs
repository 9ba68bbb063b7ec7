/*
 * Run turns on aiming on the assigned drag calibrate behaviour.
 */
using UnityEngine;

public class EnableAimingRunnableBehaviour : AbstractRunnableBehaviour {

  [SerializeField]
  private DragCalibrateBehaviour _calibrate;

  public override void Run () {
    _calibrate.CanAim = true;
  }
}
