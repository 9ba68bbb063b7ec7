/*
 * Relays the shared orientation monitor's change events to its own listeners, filtered to the
 * orientations assigned through SupportedOrientations. The original event arguments are passed on
 * with this component as the sender.
 */
using UnityEngine;
using System;

public class ShowRootWithEventOnOrientationBehaviour : AbstractShowRootBehaviour<ShowRootWithEventOnOrientationBehaviour> 
{
	public DeviceOrientationBehaviour _orientationMonitor;
	
	public event EventHandler<OrientationChangedEventArgs> OrientationChanged;
	
	public DeviceOrientation[] SupportedOrientations {private get; set;}

	#region First call
	void Awake ()
	{
		_orientationMonitor = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
		_orientationMonitor.OrientationChanged += HandleOrientationChanged;
	}
	#endregion

	#region Unsubscription
	void OnDestroy ()
	{
		if(_orientationMonitor != null)
		{
			_orientationMonitor.OrientationChanged -= HandleOrientationChanged;
		}
	}
	#endregion

	#region Event handlers
	void HandleOrientationChanged (object sender, OrientationChangedEventArgs e)
	{
		// SupportedOrientations must be assigned before the first change event arrives, because it
		// is iterated with no null check.
		foreach(DeviceOrientation orientation in SupportedOrientations)
		{
			if(orientation == e.CurrentOrientation)
			{
				if(OrientationChanged != null)
				{
					OrientationChanged(this, e);
				}
				
				// The loop stops at the first match, so duplicate entries still raise the event
				// only once.
				break;
			}
		}
	}
	#endregion
}
