/*
 * Holds user and app settings: handling and acceleration scales with change events, flags for
 * firmware updating, settings viewing, auto heading, tutorials and naming, a read-only stash id,
 * and stored hashes; UserExitedSettings signals that the user left the settings view.
 */
using SpheroUnityPlugin.Language;
using System;
using Connection;
using SpheroUnityPlugin;
using Drive;

namespace Settings
{
    public interface ISettings
    {
        event EventHandler<HandlingScaleEventArgs> HandlingValueChanged;
        event EventHandler<AccelerationScaleEventArgs> AccelerationValueChanged;
        event EventHandler<EventArgs> UserExitedSettings;
        bool IsUpdatingFirmware { get; set; }
        bool IsViewingSettings { get; set; }
        bool DoesAutoHeadingAdjust { get; set; }
        float SpeedScale { get; set; }
        float HandlingScale { get; set; }
        bool ShouldPlayTutorials { get; set; }
        bool OllieHasBeenNamed { get; set; }
        int OvalStashId { get; }
        string PreviousLocalOvalHash { get; set; }
        uint OvalHash { get; set; }
    }
}
