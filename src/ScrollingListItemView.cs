using UnityEngine;

/// <summary>
/// Base for list rows; assigning Item always calls Fill with the new value.
/// </summary>
public abstract class ScrollingListItemView<T> : MonoBehaviour {

    protected abstract void Fill(T item);

    private T m_item;
    public T Item
    {
        get { return m_item; }
        set {
            m_item = value;
            Fill(value);
        }
    }

    /// <summary>
    /// Scroll the widget by the given delta.
    /// </summary>
    /// <param name="delta"></param>
    public void Scroll(float delta)
    {
        // Moves the row on its local y axis; a positive delta moves it up.
        Vector3 pos = transform.localPosition;
        pos.y += delta;
        transform.localPosition = pos;
    }
}
