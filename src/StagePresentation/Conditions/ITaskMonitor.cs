/*
 * Raises Completed when the monitored task is done.
 */
using System;
namespace StagePresentation.Conditions
{
	public interface ITaskMonitor
	{
		event EventHandler<EventArgs> Completed;
	}
}
