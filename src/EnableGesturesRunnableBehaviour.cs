/*
 * Run enables gestures on the gesture area, doing nothing when none is assigned.
 */
using UnityEngine;

public class EnableGesturesRunnableBehaviour : AbstractRunnableBehaviour {

  [SerializeField]
  private GestureAreaBehaviour _gestureArea;

  public override void Run () {
    if (_gestureArea != null) {
      _gestureArea.EnableGestures ();
    }
  }
}
