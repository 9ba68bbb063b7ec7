/*
 * A runnable that, when the settings hold a locked orientation other than Free and the device is
 * not already force-locked, forces the device into the matching orientation.
 */
using UnityEngine;

namespace Behaviours {
	public class ForceOrientationToLockedSettingsRunnableBehaviour : AbstractRunnableBehaviour {
		
		public override void Run () {
			DeviceOrientationBehaviour orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
			
			// An orientation that is already force-locked is left alone, so running this again
			// does not override it.
			if (LazySingletonBehaviour<SettingsController>.Instance.LockedOrientation != LockOrientation.Free
				&& !orientation.IsForceLocked)
			{
				orientation.ForceOrientation(GetOrientationFromLockedOrientation(LazySingletonBehaviour<SettingsController>.Instance.LockedOrientation));
			}
		}
		
		/// <summary>
		/// Maps each LockOrientation to the DeviceOrientation of the same name. Any other value
		/// falls back to Portrait, but Run filters out Free before calling this.
		/// </summary>
		private DeviceOrientation GetOrientationFromLockedOrientation (LockOrientation lockedOrientation)
		{
			if (lockedOrientation == LockOrientation.LandscapeLeft)
			{
				return DeviceOrientation.LandscapeLeft;
			}
			else if (lockedOrientation == LockOrientation.LandscapeRight)
			{
				return DeviceOrientation.LandscapeRight;
			}
			else if (lockedOrientation == LockOrientation.Portrait)
			{
				return DeviceOrientation.Portrait;
			}
			
			return DeviceOrientation.Portrait;
		}
	}
}
