/*
 * Tracks the touches held on this widget and raises multi-touch events. NGUI's OnPress supplies
 * each press and release with UICamera.currentTouchID; every press leaving two or more ids tracked
 * raises MultiTouchStarted, and the release emptying the list raises MultiTouchEnded.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UIWidget))]
[RequireComponent(typeof(BoxCollider))]
public class MultiDragTouchBehaviour : MonoBehaviour
{
    private Transform _transform;
    private BoxCollider _collider;
    /// <summary>
    /// Ids of held touches; a repeated id is stored twice, and each release removes one copy.
    /// </summary>
    private readonly List<int> _trackedTouches = new List<int>();
   
    public event EventHandler<PositionEventArgs> MultiTouchStarted;
    public event EventHandler<PositionEventArgs> MultiTouchEnded;

    private void Awake()
    {
        _collider = (GetComponent<Collider>() as BoxCollider);
    }

    private void Start()
    {
        _transform = transform;
    }

    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            CacheCurrentTouchId();
            if (ShouldBeginMultiTouch() && MultiTouchStarted != null)
                MultiTouchStarted(this, new PositionEventArgs());
        }
        else
            ResetTouches(UICamera.currentTouchID);
    }

    private bool ShouldBeginMultiTouch()
    {
        return _trackedTouches.Count > 1;
    }

    private void CacheCurrentTouchId()
    {
        _trackedTouches.Add(UICamera.currentTouchID);
    }

    private void ResetTouches(int removedTouch)
    {
        _trackedTouches.Remove(removedTouch);
        // Fires even after a single touch, e.g. press id 0 then release: count goes 1 to 0.
        if (_trackedTouches.Count < 1 && MultiTouchEnded != null)
            MultiTouchEnded(this, new PositionEventArgs());
    }
}
