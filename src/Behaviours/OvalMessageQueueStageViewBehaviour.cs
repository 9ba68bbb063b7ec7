/*
 * Keeps the message queue delivered by the connection control's Initialized event and hands it to
 * each show root when that root is shown. A root shown before initialization fires receives the
 * field's default null.
 */
using Oval;
using StuntCam.Behaviours;
using UnityEngine;

namespace Behaviours
{

	internal class OvalMessageQueueStageViewBehaviour :StagePresentation.Behaviours.AbstractStageViewBehaviour<OvalMessageQueueShowRootBehaviour>
	{
		[SerializeField]
		private ConnectionControlBehaviour _connectionControl;

		private OvalMessageQueue _ovalMessageQueue;

		public void Awake()
		{
			_connectionControl.Initialized += HandleConnectionControlInitialized;
		}

		public void OnDestroy()
		{
			// Unity's overloaded null check treats an already destroyed component as null, so
			// teardown skips unsubscribing in that case.
			if (_connectionControl != null)
			{
				_connectionControl.Initialized -= HandleConnectionControlInitialized;
			}
		}

		protected override void OnShow(OvalMessageQueueShowRootBehaviour viewInstance)
		{
			viewInstance.OvalSender = _ovalMessageQueue;
		}

		private void HandleConnectionControlInitialized(object sender, Connection.ConnectionInitializedEventArgs e)
		{
			_ovalMessageQueue = e.MessageQueue;
		}
	}
}
