/*
 * A step that shows an instance of a prefab root and ends on a touch start from a drag-touch
 * behaviour. If an instance is showing, it is dismissed before the step ends.
 */
using System;
using UnityEngine;

public class TouchStartedDismissStepBehaviour : AbstractStepBehaviour
{
    [SerializeField]
    private DragTouchBehaviour _dragTouch;
    [SerializeField]
    private ShowRootBehaviour _rootPrefab;

    private ShowRootBehaviour _rootInstance;

    protected override void OnStartStep()
    {
        if (this._dragTouch != null)
        {
            this._dragTouch.TouchStarted += HandleTouchStarted;
        }
        if (this._rootInstance == null)
        {
            this._rootInstance = this._rootPrefab.Show();
        }
    }

    private void HandleTouchStarted(object sender, PositionEventArgs e)
    {
        // Dismissal and unsubscription happen only while an instance exists. The step reports
        // Ended in either case.
        if (this._rootInstance != null)
        {
            this._dragTouch.TouchStarted -= HandleTouchStarted;
            this._rootInstance.Dismiss();
            this._rootInstance = null;
        }
        this.OnEnded(EventArgs.Empty);
    }
}
