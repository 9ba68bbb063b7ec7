/*
 * Gives a toggle its default state: on when the settings hold any locked orientation, and off when
 * the orientation is Free.
 */
using UnityEngine;
using Behaviours;

namespace Behaviours
{
    public class LockOrientationToggleDefaultRunnableBehaviour : AbstractToggleDefaultRunnable
    {
        public override bool GetDefaultState(ToggleClickBehaviour toggle)
        {
            SettingsController settings = LazySingletonBehaviour<SettingsController>.Instance;
            return settings.LockedOrientation != LockOrientation.Free;
        }
    }
}
