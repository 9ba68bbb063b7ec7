using System;
using Drive;
using Oval;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Internal.Control;
using SpheroUnityPlugin.Language;

namespace Connection
{
    /// <summary>
    /// The objects a finished connection hands to its listeners; Ollie is null for a mock
    /// connection.
    /// </summary>
    public class ConnectionInitializedEventArgs : EventArgs
    {
        public bool IsDarkside { get; set; }
        public MovementController MovementController { get; set; }
        public OvalMessageQueue MessageQueue { get; set; }
        public IOvalControl OvalControl { get; set; }
        public IPowerStateMonitor PowerMonitor { get; set; }
        public IDriveable Driveable { get; set; }
        public IGyroNotifier GyroNotifier { get; set; }
        public MacroControl MacroControl { get; set; }
        public IOvalInitializer OvalInitializer { get; set; }
        public Ollie Ollie { get; set; }
    }
}
