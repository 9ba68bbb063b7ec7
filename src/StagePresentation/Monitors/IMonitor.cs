/*
 * Generic monitor that raises Reported with no extra data.
 */
using System;
namespace StagePresentation.Monitors
{
	public interface IMonitor
	{
		event EventHandler<EventArgs> Reported;
	}
}
