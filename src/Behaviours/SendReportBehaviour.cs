/*
 * Exposes a public method that fires the inherited report with empty event arguments.
 */
using StagePresentation.Behaviours;
using System;

namespace Behaviours
{
    public class SendReportBehaviour : AbstractMonitorBehaviour
    {
		public void SendReport()
		{
			OnReported(EventArgs.Empty);
		}
	}
}
