/*
 * A list-backed stack whose last element is the top. Pop on an empty stack returns default(T).
 * Remove takes out the first equal item counting from the bottom.
 */
using System.Collections.Generic;

public class ModifiableStack<T>
{
    private List<T> _items = new List<T>();

    public int Count
    {
        get { return _items.Count; }
    }

    public void Push(T item)
    {
        _items.Add(item);
    }

    public T Pop()
    {
        if (_items.Count > 0)
        {
            T item = _items[_items.Count - 1];
            _items.RemoveAt(_items.Count - 1);
            return item;
        }
        return default(T);
    }

    public void Remove(T item)
    {
        _items.Remove(item);
    }
}
