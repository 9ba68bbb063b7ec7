/*
 * Reports a toggle's default on state by checking whether the shared settings' locked orientation
 * equals the orientation set on this component.
 */
using UnityEngine;

namespace Behaviours
{
    public class OrientationToggleDefaultRunnableBehaviour : AbstractToggleDefaultRunnable
    {
        [SerializeField] private LockOrientation _orientation = LockOrientation.Portrait;

        public override bool GetDefaultState( ToggleClickBehaviour toggle )
        {
            SettingsController settings = LazySingletonBehaviour<SettingsController>.Instance;
            return settings.LockedOrientation == _orientation; 
        }
    }
}
