/*
 * Condition that calls Evaluate each time the task monitor raises Completed, without looking at
 * the event arguments. CleanupConditions detaches the handler from the monitor.
 */
using System;
using StagePresentation.Monitors;

namespace StagePresentation.Conditions 
{
	public class OnTaskCompleted : AbstractCondition 
	{
		private ITaskMonitor _taskMonitor;
		public OnTaskCompleted (ITaskMonitor taskMonitor, int resolutionCode = 0) : base (resolutionCode)
		{
			_taskMonitor = taskMonitor;
			_taskMonitor.Completed += HandleCompleted;
		}

		void HandleCompleted (object sender, EventArgs e)
		{
			Evaluate ();
		}

		protected override void CleanupConditions ()
		{
			if (_taskMonitor != null)
			{
				_taskMonitor.Completed -= HandleCompleted;	
			}
		}
	}
}
