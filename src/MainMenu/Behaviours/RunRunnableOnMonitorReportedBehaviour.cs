/*
 * Runs a runnable each time the inspector-assigned monitor raises Reported. A runnable set through
 * the Runnable property takes precedence over the serialized one. If neither is set, the report is
 * ignored. Awake subscribes the handler and OnDestroy unsubscribes it.
 */
using System;
using StagePresentation.Behaviours;
using UnityEngine;
using Behaviours;

namespace MainMenu.Behaviours
{
	public class RunRunnableOnMonitorReportedBehaviour : MonoBehaviour
	{
		#region Unity Inspector attributes

		[SerializeField]
		private AbstractMonitorBehaviour _monitor;

		[SerializeField]
		private AbstractRunnableBehaviour _optionalSerializedRunnable;

		#endregion

		#region Setters

		/// <summary>
		/// Only writable from outside; assigning null makes reports fall back to the serialized
		/// runnable.
		/// </summary>
		public AbstractRunnableBehaviour Runnable { private get; set; }

		#endregion

		#region Unity Event Handling

		private void Awake()
		{
			_monitor.Reported += HandleReported;
		}

		private void OnDestroy()
		{
			if (_monitor != null)
			{
				_monitor.Reported -= HandleReported;
			}
		}

		private void HandleReported(object sender, EventArgs e)
		{
			if (Runnable == null && _optionalSerializedRunnable != null)
			{
				_optionalSerializedRunnable.Run();
			}
			else if (Runnable != null)
			{
				Runnable.Run();
			}
		}

		#endregion

		#region Exceptions

		private class InvalidRunnableException : Exception
		{
			public InvalidRunnableException()
			{
			}
		}

		#endregion
	}
}
