/*
 * Logs the length of each drag delta reported by the serialized drag component, which must be
 * assigned before Awake subscribes.
 */
using UnityEngine;

public class LogWhenDraggingBehaviour : MonoBehaviour
{
    [SerializeField] private DragTouchBehaviour _dragTouch;

    void Awake()
    {
        _dragTouch.PositionChanged += HandlePositionChanged;
    }


    void HandlePositionChanged(object sender, PositionEventArgs e)
    {
        DebugLogManager.Log("LogWhenDraggingBehaviour+HandlePositionChanged:" + e.Delta.magnitude);
    }
}
