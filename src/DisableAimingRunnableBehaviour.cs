/*
 * Run turns off aiming on the assigned drag calibrate behaviour.
 */
using UnityEngine;

public class DisableAimingRunnableBehaviour : AbstractRunnableBehaviour {

  [SerializeField]
  private DragCalibrateBehaviour _calibrate;

  public override void Run () {
    _calibrate.CanAim = false;
  }
}
