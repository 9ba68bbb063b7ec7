/*
 * Lays out a row of ISlottable items spaced _slotSize apart and tracks which one sits at position
 * 0. LastSnapValue holds item 0's position at the last snap. Scroll places every item at that base
 * plus an offset plus its index times _slotSize. Snap then clamps the row to its left or right
 * limit, or rounds each item to the nearest slot. After snapping, the active index comes from
 * LastSnapValue, item flags are updated and, unless IsFirstSelection is set, ItemBecameActive is
 * raised.
 */
using System;

namespace MainMenu
{
    public class ScrollingSlot
    {
        private ISlottable[] _items;
        private int _slotSize;

        public ScrollingSlot(ISlottable[] items, int slotSize)
        {
            _items = items;
            _slotSize = slotSize;
        }

        /// <summary>
        /// Item 0's position after the last snap or reset; Scroll offsets from this base.
        /// </summary>
        public int LastSnapValue { private get; set; }
        public int ActiveItemIndex { get; private set; }

        public event EventHandler<ActiveItemEventArgs> ItemBecameActive;

        public bool IsFirstSelection { get; set; }

        private void InitializeItemPositionsLeft()
        {
            for (int i = 0, count = _items.Length; i < count; i++)
            {
                var item = _items[i];
                item.Snap(GetInitialItemPositionForIndex(i));
            }
            LastSnapValue = GetInitialItemPositionForIndex(0);
        }

        private void InitializeItemPositionsRight()
        {
            for (int i = 0, count = _items.Length; i < count; i++)
            {
                var item = _items[i];
                // Puts the last item at 0 and earlier items at negative multiples; with 3 items of
                // size 50 the positions are -100, -50 and 0.
                item.Snap(-GetInitialItemPositionForIndex(_items.Length - 1 - i));
            }
            LastSnapValue = -GetInitialItemPositionForIndex(_items.Length - 1);

        }

        public void SelectLeftmostItem()
        {
            InitializeItemPositionsLeft();
            Snap();
        }

        public void SelectRightmostItem()
        {
            InitializeItemPositionsRight();
            Snap();
        }

        public void Center()
        {
            // Moves (n/2) slots left of LastSnapValue using integer division, so 5 items scroll by
            // 2 slots before the snap.
            Scroll((_items.Length / 2) * -_slotSize);
            Snap();
        }

        private int GetInitialItemPositionForIndex(int i)
        {
            return i * _slotSize;
        }

        public void Scroll(int amount)
        {
            for (int i = 0, count = _items.Length; i < count; i++)
            {
                var item = _items[i];
                // Positions are absolute, not incremental: calling Scroll(20) twice leaves items
                // where a single call does.
                item.Scroll(amount + GetInitialItemPositionForIndex(i) + LastSnapValue);
            }
        }

        private void SetItemState()
        {
            // During the first selection every item stays inactive.
            if (IsFirstSelection)
            {
                for (int i = 0; i < _items.Length; i++)
                {
                    var item = _items[i];
                    item.IsActive = false;
                }
            }
            else
            {
                for (int i = 0; i < _items.Length; i++)
                {
                    var item = _items[i];
                    item.IsActive = false;
                }
                _items[ActiveItemIndex].IsActive = true;
            }
        }

        public void Snap()
        {
            if (IsOutOfBoundsLeft())
            {
                InitializeItemPositionsLeft();
            }
            else if (IsOutOfBoundsRight())
            {
                InitializeItemPositionsRight();
            }
            else
            {
                SnapItemsToNearestSlot();
            }

            // The active item is the one at 0. A LastSnapValue of -100 with slot size 50 gives
            // index 2, and item 2 sits at -100 + 2*50 = 0.
            ActiveItemIndex = Math.Abs(GetSnapIndexFromRoundedItemPosition(LastSnapValue));

            SetItemState();

            if (!IsFirstSelection && ItemBecameActive != null)
            {
                ItemBecameActive(this, new ActiveItemEventArgs() { Item = _items[ActiveItemIndex], Index = ActiveItemIndex });
            }
            
        }

        private void SnapItemsToNearestSlot()
        {
            for (int i = 0, count = _items.Length; i < count; i++)
            {
                var item = _items[i];
                item.Snap(GetSnapIndexFromRoundedItemPosition(item.Position) * _slotSize);
            }
            LastSnapValue = GetSnapIndexFromRoundedItemPosition(_items[0].Position) * _slotSize;
        }

        private bool IsOutOfBoundsLeft()
        {
            // Item 0 may range from 0 down to -(n-1)*slotSize; past either end, Snap resets to
            // that end's layout.
            return _items[0].Position > GetInitialItemPositionForIndex(0);
        }

        private bool IsOutOfBoundsRight()
        {
            return _items[0].Position < -GetInitialItemPositionForIndex(_items.Length - 1);
        }

        private int GetSnapIndexFromRoundedItemPosition(int position)
        {
            // Halves round away from zero: -74 / 50 gives -1, but -75 / 50 gives -2.
            return (int)Math.Round((float)position / _slotSize, 0, MidpointRounding.AwayFromZero);
        }
    }

    public class ActiveItemEventArgs : EventArgs
    {
        public ISlottable Item;
        public int Index;
    }
}
