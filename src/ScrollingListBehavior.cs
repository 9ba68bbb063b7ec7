/*
 * Generic NGUI scroll list. SetItems replaces the item list and destroys the old row views.
 * ListChanged then builds one row per item from the prototype, stacks the rows top-down inside the
 * panel with padding, anchors their sides to the panel, and hooks up clicks and drag-scrolling.
 * Subclasses implement FillView to populate a row, and clicks are re-raised through ItemClicked
 * with the row's item.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ScrollingListBehavior<T, V> : MonoBehaviour
    where V : ScrollingListItemView<T>
{
    public delegate void ItemClickedDelegate(T item, ScrollingListItemView<T> view);

	// The prefab for the structure you want instantiated in the UIPanel.
    [SerializeField]
    private V m_itemViewPrototype;

    [SerializeField]
    private UIScrollView _scrollView;

    protected abstract V FillView(V view, T item);

	// The list of item views that have been created.
	private List<V>  _itemViews = new List<V>();

	// The items shown in the list.
	private List<T> _items = new List<T>();

    // The padding around the edge of the list.
    [SerializeField]
    private int _listPadding = 5;

    // The padding in between items.
    [SerializeField]
    private int _itemDividerPadding = 5;

    public event ItemClickedDelegate ItemClicked;

    public void SetItems(List<T> items)
    {
        // The scroll view is reset before the old rows go and again once the new rows exist, so
        // its position is recomputed for the new content.
        _scrollView.ResetPosition();
        _items.Clear();
        // Unity defers Destroy to the frame's end, but the views leave _itemViews at once, so only
        // new rows are tracked.
        foreach (V oldView in _itemViews) { if (oldView != null) Destroy(oldView.gameObject); }
        _itemViews.Clear();
        _items.AddRange(items);

        ListChanged();
        _scrollView.ResetPosition();
    }

	private void ListChanged()
	{
	    UIPanel panel = _scrollView.panel;
	    Vector3 halfExtents = new Vector3(panel.width/2.0f, panel.height/2.0f, -10.0f);
	    Vector2 listPadding = new Vector2(_listPadding, _listPadding);
        Vector2 itemSpacing = new Vector2(0, _itemDividerPadding);

        // A 400x600 panel with padding 5 puts the first row's top-left at (-195, 295), since the
        // panel is taken as centred on its origin.
        Vector2 itemPosition = new Vector2(-halfExtents.x + listPadding.x, halfExtents.y - listPadding.y);

        foreach (T item in _items)
		{
		    V view = GetNewItemView(itemPosition);
            view.Item = item;
            view = FillView(view, item);
            _itemViews.Add(view);

            Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(view.transform).size;

            // Rows stack downward: an 80-unit-tall row with a 5-unit divider moves the next row
            // from y 295 to 210. The height is measured after FillView, so content-dependent size
            // counts.
            itemPosition.y -= size.y + itemSpacing.y;

            AnchorSides(view, panel);
		}
	}

    /// <summary>
    /// Only the left and right anchors are retargeted to the panel; vertical placement keeps the
    /// computed position.
    /// </summary>
    private static void AnchorSides(V itemView, UIPanel panel) {
        UIWidget widget = itemView.GetComponent<UIWidget>();
        if (widget != null) {
            widget.leftAnchor.target = panel.transform;
            widget.rightAnchor.target = panel.transform;
        }
    }

    private V GetNewItemView(Vector2 itemPosition) {
        // Each row is a fresh copy; SetItems destroys the previous rows before new ones are
        // built.
        V itemView = (V)Instantiate(m_itemViewPrototype);
        // Reparenting keeps the clone's world transform, which PositionItemView then overwrites in
        // local space.
        itemView.transform.parent = transform;
        PositionItemView(itemPosition, itemView);

        // Assigning onClick, rather than adding to it, replaces any handler the prototype's
        // listener carried.
        UIEventListener.Get(itemView.gameObject).onClick = HandleItemClicked;
        AttachDragScrollViewToItem(itemView);
        return itemView;
    }

    private void AttachDragScrollViewToItem(V itemView) {
        UIDragScrollView dragScrollView = itemView.gameObject.AddComponent<UIDragScrollView>();
        // The drag target is a UIScrollView on this list's own GameObject, found with
        // GetComponent.
        UIScrollView sv = GetComponent<UIScrollView>();
        dragScrollView.scrollView = sv;
    }

    private void HandleItemClicked(GameObject go)
	{
        // The listener sits on the row root, so the clicked GameObject carries the view and the
        // Item assigned when the row was built.
        ScrollingListItemView<T> view = go.GetComponent<ScrollingListItemView<T>>();
        if (ItemClicked != null) {
            ItemClicked(view.Item, view);
        }
	}

    private static void PositionItemView(Vector2 itemPosition, V itemView)
	{
        SetItemViewLocalPosition(itemPosition, itemView);
        SetItemViewLocalScale(itemView);
	}

    private static void SetItemViewLocalPosition(Vector2 itemPosition, V itemView) {
        Vector3 position = itemView.transform.localPosition;

        position.x = itemPosition.x;
        position.y = itemPosition.y;
        position.z = -10f;

        itemView.transform.localPosition = position;
    }

    private static void SetItemViewLocalScale(V itemView) {
        Vector3 scale = itemView.transform.localScale;
        // Resetting to unit scale undoes the scale change that reparenting made to preserve world
        // size.
        scale.x = scale.y = scale.z = 1f;
        itemView.transform.localScale = scale;
    }
}
