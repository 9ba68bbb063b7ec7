/*
 * Run disables gestures on the assigned gesture area; EnableGesturesRunnableBehaviour turns them
 * back on.
 */
using UnityEngine;

public class DisableGesturesRunnableBehaviour : AbstractRunnableBehaviour {

  [SerializeField]
  private GestureAreaBehaviour _gestureArea;

  public override void Run () {
    _gestureArea.DisableGestures ();
  }
}
