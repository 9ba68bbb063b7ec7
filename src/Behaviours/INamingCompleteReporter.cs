/*
 * Raises a single event when naming has been completed.
 */
using System;

namespace Behaviours
{
    public interface INamingCompleteReporter
    {
        event EventHandler<EventArgs> NamingComplete;
    }
}
