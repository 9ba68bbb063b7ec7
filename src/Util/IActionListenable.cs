/*
 * Lets callers add and remove Action callbacks as listeners.
 */
using System;

namespace Util
{
    public interface IActionListenable
    {
        void AddActionListener(Action action);
        void RemoveActionListener(Action action);
    }
}
