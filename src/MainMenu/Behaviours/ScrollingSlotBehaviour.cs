/*
 * Drives a horizontal slot menu from touch input. Drag deltas from a DragTouchBehaviour scroll a
 * ScrollingSlot, short touches select items, and coroutines animate scrolls with SmoothStep
 * easing. On touch start all scrolling stops, LastSnapValue is reset to item 0's current position,
 * and a raycast records which item, if any, was pressed. Touch end then either snaps the row or,
 * for a tap, selects the touched item. Start must run before touches are handled, because it
 * builds the ScrollingSlot and subscribes to the drag events. Item changes from the ScrollingSlot
 * are re-raised as ItemBecameActive with that item's MenuContext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MainMenu.Behaviours
{
    public class ScrollingSlotBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Distance between neighbouring items, in the same integer units that ScrollingSlot
        /// positions and scroll amounts use.
        /// </summary>
        [SerializeField]
        private int _slotSize = 50;
        [SerializeField]
        private float _scrollSensitivity = 1f;
        /// <summary>
        /// Compared against the squared magnitude of the drag delta, so 0.001 accepts deltas
        /// shorter than about 0.032.
        /// </summary>
        [SerializeField]
        private float _isClickThreshold = 0.001f;
        /// <summary>
        /// Duration of the tap-to-select scroll; Start also copies it to every item.
        /// </summary>
        [SerializeField]
        private float _snapTime = 0.25f;
        /// <summary>
        /// Duration of the intro scroll animations.
        /// </summary>
        [SerializeField]
        private float _initialScrollTime = 0.5f;
        [SerializeField]
        private Camera _camera;

        private ScrollingSlot _scrollingSlot;

        /// <summary>
        /// Holds the routine started by SelectInactiveItem, so StopScroll can cancel it when a new
        /// touch begins.
        /// </summary>
        private Coroutine _animateRoutine;

        /// <summary>
        /// Set in EvaluateAllTouchedColliders and cleared at touch end. When several colliders are
        /// hit, the last one in the raycast results is kept.
        /// </summary>
        private Collider _touchedCollider;

        [SerializeField]
        private ScrollingSlotItemBehaviour[] _items;

        [SerializeField]
        private FlashScreenBehaviour _screenFlasher;

        /// <summary>
        /// Screen width expressed in UIRoot units, used to turn drag deltas into scroll amounts.
        /// </summary>
        private float _width;

        [SerializeField]
        private DragTouchBehaviour _dragTouchBehaviour;

        public event EventHandler<MenuContextEventArgs> ItemBecameActive;
        public event EventHandler<ActiveItemSelectedEventArgs> ActiveItemSelected;
        public event EventHandler<ActiveItemSelectedEventArgs> ActiveItemPressed;
        public event EventHandler<ActiveItemSelectedEventArgs> ActiveItemReleased;
        public event EventHandler<ActiveItemSelectedEventArgs> InactiveItemPressed;

        private AnalyticsControl _analyticsControl;

        private void Awake()
        {
            CalculateWidth();
        }

        public void CalculateWidth()
        {
            UIRoot root = NGUITools.FindInParents<UIRoot>(this.gameObject);

            // Example: an activeHeight of 720 on a 1920x1080 screen gives a ratio of 0.667 and a
            // width of 1280.
            float pixelRatio = (float)root.activeHeight / Screen.height;
            _width = Mathf.Ceil(Screen.width * pixelRatio);
        }

        private void Start()
        {
            // With IsFirstSelection true, the slot lays items out from the right without marking
            // any item active or raising ItemBecameActive.
            InitializeScrollingSlot();
            RegisterDragEvents();

            _analyticsControl = LazySingletonBehaviour<AnalyticsControl>.Instance;

            for (int i = 0, count = _items.Length; i < count; i++)
            {
                var item = _items[i];
                item.SnapTime = _snapTime;
            }
        }

        private void RegisterDragEvents()
        {
            _dragTouchBehaviour.PositionChanged += HandlePositionChanged;
            _dragTouchBehaviour.TouchEnded += HandleTouchEnded;
            _dragTouchBehaviour.TouchStarted += HandleTouchStarted;
        }

        private void HandleTouchStarted(object sender, PositionEventArgs e)
        {
            // Stopping first also resets LastSnapValue to item 0's current position, so a drag
            // that starts mid-animation continues from where the items are instead of jumping
            // back.
            StopAllScrolling();
            EvaluateAllTouchedColliders();
        }

        private void EvaluateAllTouchedColliders()
        {
            var point = _camera.ScreenToWorldPoint(Input.mousePosition);
            // Pulling the origin back 0.1 along z lets the ray, cast 100 units toward +z, hit
            // colliders lying on the point's own plane.
            point.z -= 0.1f;

            foreach (var touch in Physics.RaycastAll(point, Vector3.forward, 100))
            {
                // The drag surface's own collider is skipped. Every other hit is remembered and,
                // if it is a slot item, raises a press event that depends on whether the item is
                // active.
                if (touch.collider != _dragTouchBehaviour.GetComponent<Collider>())
                {
                    _touchedCollider = touch.collider;

                    ScrollingSlotItemBehaviour item = _touchedCollider.GetComponent<ScrollingSlotItemBehaviour>();

                    if (item != null)
                    {
                        if (item.IsActive)
                        {
                            if (ActiveItemPressed != null)
                            {
                                ActiveItemPressed(this, new ActiveItemSelectedEventArgs() { Item = item });
                            }
                        }
                        else
                        {
                            if (InactiveItemPressed != null)
                            {
								InactiveItemPressed(this, new ActiveItemSelectedEventArgs() { Item = item });
                            }
                        }
                    }
                }
            }
        }

        private void StopAllScrolling()
        {
            for (int i = 0, count = _items.Length; i < count; i++)
            {
                var item = _items[i];
                item.StopScroll();
            }

            StopScroll();

            // Afterwards, Scroll offsets are measured from the items' current positions.
            ResetLastSnap();
        }

        private void ResetLastSnap()
        {
            // Item 0's position is the base to which ScrollingSlot.Scroll adds each item's index
            // offset.
            _scrollingSlot.LastSnapValue = _items[0].Position;
        }

        private void InitializeScrollingSlot()
        {
            _scrollingSlot = new ScrollingSlot(_items, _slotSize);
            _scrollingSlot.IsFirstSelection = true;

            _scrollingSlot.ItemBecameActive += HandleItemBecameActive;

            _scrollingSlot.SelectRightmostItem();
        }

        public void AnimateOverAllItems()
        {
            // Clearing IsFirstSelection lets the Snap at the end of the animation mark an item
            // active and raise ItemBecameActive.
            _scrollingSlot.IsFirstSelection = false;
            // After the rightmost layout, item 0 sits at -(n-1)*slotSize, so negating it scrolls
            // by (n-1)*slotSize and ends with item 0 at 0. With 4 items of size 50 the offset is
            // 150.
            StartCoroutine(InitialScrollLeftAnimation(-_items[0].Position));
        }

        private void HandleItemBecameActive(object sender, ActiveItemEventArgs e)
        {
            if (ItemBecameActive != null)
            {
                // e.Index points into _items, the same array the ScrollingSlot was built from.
                ItemBecameActive(this, new MenuContextEventArgs() { Context = _items[e.Index].Context });
            }
        }

        /// <summary>
        /// A release counts as a tap only when a slot item's collider was hit at touch start and the
        /// drag delta stays under the threshold; everything else snaps.
        /// </summary>
        private void HandleTouchEnded(object sender, PositionEventArgs e)
        {
            if (_touchedCollider == null || _touchedCollider.GetComponent<ScrollingSlotItemBehaviour>() == null)
            {
                _scrollingSlot.Snap();
            }
            else if (IsClick(e.Delta.sqrMagnitude))
            {
                if (IsActiveItemTouched())
                {
                    SelectActiveItem();
                }
                else
                {
                    SelectInactiveItem();
                }
            }
            else
            {
                _scrollingSlot.Snap();
            }

            // Cleared so the next touch end doesn't act on a collider from an earlier touch.
            _touchedCollider = null;
        }

        private void SelectInactiveItem()
        {
            ScrollingSlotItemBehaviour item = _touchedCollider.GetComponent<ScrollingSlotItemBehaviour>();

            // StopAllScrolling sets LastSnapValue to item 0's position, so the scroll below is
            // measured from where the items are now.
            StopAllScrolling();

            // Scrolling by the negated position moves the tapped item to 0. An item at 100 gives a
            // destination of -100, and the closing Snap then makes it active.
            _animateRoutine = StartCoroutine(ScrollFromTouch(-item.Position));
        }

        private void SelectActiveItem()
        {
            // Analytics is logged only when Start found the control instance.
            if (_analyticsControl != null)
            {
                ScrollingSlotItemBehaviour activeItem = _items[_scrollingSlot.ActiveItemIndex];
                string analyticsString = "MainMenu." + activeItem.Context.HighlightMessage;
                _analyticsControl.Log(analyticsString, false);
            }

            // Released is raised before Selected, both for the same active item.
            if (ActiveItemReleased != null)
            {
                ActiveItemReleased(this, new ActiveItemSelectedEventArgs() { Item = _items[_scrollingSlot.ActiveItemIndex] });
            }

            if (ActiveItemSelected != null)
            {
                ActiveItemSelected(this, new ActiveItemSelectedEventArgs() { Item = _items[_scrollingSlot.ActiveItemIndex] });
            }
            // The flash runs unless the context disables it, and is reversed when the context asks
            // for that.
            if (!_items[_scrollingSlot.ActiveItemIndex].Context.DisableExitFlash)
            {
                if (_items[_scrollingSlot.ActiveItemIndex].Context.ShouldReverseScreenFlasher)
                {
                    _screenFlasher.Flash(true);
                }
                else
                {
                    _screenFlasher.Flash(false);
                }
            }
        }

        private bool IsActiveItemTouched()
        {
            return _touchedCollider.GetComponent<ScrollingSlotItemBehaviour>().IsActive;
        }

        private bool IsClick(float delta)
        {
            // The comparison is strict, so a squared delta equal to the threshold counts as a
            // drag.
            return delta < _isClickThreshold;
        }

        private void HandlePositionChanged(object sender, PositionEventArgs e)
        {
            // Small movements are ignored so that a tap doesn't nudge the items.
            if (!IsClick(e.Delta.sqrMagnitude))
            {
                // Only the horizontal part scrolls. Each call places items at LastSnapValue plus
                // this amount, replacing the previous drag offset instead of adding to it.
                ScrollFromDrag(e.Delta.x);
            }
        }

        private IEnumerator ScrollFromTouch(int destination)
        {
            float startTime = Time.time;
            float timer = 0f;
            // Each frame eases from 0 toward destination with SmoothStep. The loop can exit before
            // reaching 1, so the exact destination is applied afterwards, before snapping.
            while (timer < _snapTime)
            {
                float percentCovered = timer / _snapTime;
                percentCovered = Mathf.SmoothStep(0f, 1f, percentCovered);

                // The cast truncates toward zero, so intermediate offsets move in whole units.
                int amount = (int)Mathf.Lerp(0, destination, percentCovered);
                _scrollingSlot.Scroll(amount);

                timer += Time.deltaTime;

                yield return null;
            }

            _scrollingSlot.Scroll(destination);
            _scrollingSlot.Snap();

            _animateRoutine = null;
        }

        /// <summary>
        /// Uses the same easing as ScrollFromTouch, but over _initialScrollTime.
        /// </summary>
        private IEnumerator InitialScrollLeftAnimation(int destination)
        {
            float startTime = Time.time;
            float timer = 0f;
            while (timer < _initialScrollTime)
            {
                float percentCovered = timer / _initialScrollTime;
                percentCovered = Mathf.SmoothStep(0f, 1f, percentCovered);

                int amount = (int)Mathf.Lerp(0, destination, percentCovered);
                _scrollingSlot.Scroll(amount);

                timer += Time.deltaTime;

                yield return null;
            }

            _scrollingSlot.Scroll(destination);
            _scrollingSlot.Snap();
        }

        /// <summary>
        /// Eases like the other routines, then hands over to Center, which scrolls (n/2) slots left
        /// of LastSnapValue and snaps, replacing the position the loop reached.
        /// </summary>
        private IEnumerator ScrollToCenterFromLeftAnimation(int destination)
        {
            float startTime = Time.time;
            float timer = 0f;
            while (timer < _initialScrollTime)
            {
                float percentCovered = timer / _initialScrollTime;
                percentCovered = Mathf.SmoothStep(0f, 1f, percentCovered);

                int amount = (int)Mathf.Lerp(0, destination, percentCovered);
                _scrollingSlot.Scroll(amount);

                timer += Time.deltaTime;

                yield return null;
            }

            _scrollingSlot.Scroll(destination);
            _scrollingSlot.Center();

            _animateRoutine = null;
        }

        public void StopScroll()
        {
            if (_animateRoutine != null)
            {
                StopCoroutine(_animateRoutine);
            }
        }

        private void ScrollFromDrag(float amount)
        {
            _scrollingSlot.Scroll(GetScrollValueRelativeToScreenWidth(amount));
        }

        private int GetScrollValueRelativeToScreenWidth(float delta)
        {
            // Example: a delta of 0.5 with width 1280 and sensitivity 1 gives 0.25 * 1280 = 320
            // units; the cast truncates fractions toward zero.
            return (int)((delta / 2) * _width * _scrollSensitivity);
        }

        private void OnDestroy()
        {
            UnregisterDragEvents();

            // Null if Start never ran, since the slot is built only there.
            if (_scrollingSlot != null)
            {
                _scrollingSlot.ItemBecameActive -= HandleItemBecameActive;
            }
        }

        private void UnregisterDragEvents()
        {
            // The Unity null check also covers a drag component destroyed before this one.
            if (_dragTouchBehaviour != null)
            {
                _dragTouchBehaviour.PositionChanged -= HandlePositionChanged;
                _dragTouchBehaviour.TouchEnded -= HandleTouchEnded;
                _dragTouchBehaviour.TouchStarted -= HandleTouchStarted;
            }
        }
    }

    /// <summary>
    /// Carries the pressed, released or selected item to listeners.
    /// </summary>
    public class ActiveItemSelectedEventArgs : EventArgs
    {
        public ScrollingSlotItemBehaviour Item;
    }

    public class MenuContextEventArgs : EventArgs
    {
        public MenuContext Context;
    }

}
