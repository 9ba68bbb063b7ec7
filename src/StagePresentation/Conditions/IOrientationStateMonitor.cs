/*
 * Raises OrientationChanged with the details of each orientation change.
 */
using System;

namespace StagePresentation.Conditions
{
	public interface IOrientationStateMonitor
	{
		event EventHandler<OrientationChangedEventArgs> OrientationChanged;
	}
}
