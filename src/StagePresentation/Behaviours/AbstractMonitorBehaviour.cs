/*
 * Monitor base that exposes a Reported event. OnReported raises it with this as the sender and
 * EventArgs.Empty as the argument, whatever argument it is given.
 */
using System;
using StagePresentation.Monitors;
using UnityEngine;

namespace StagePresentation.Behaviours
{
	public class AbstractMonitorBehaviour : MonoBehaviour, IMonitor
	{
		public event EventHandler<EventArgs> Reported;

		public void OnReported(EventArgs e)
		{
			if (Reported != null)
			{
				Reported(this, EventArgs.Empty);
			}
		}
	}
}
