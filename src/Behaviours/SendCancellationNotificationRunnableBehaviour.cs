/*
 * Each time it is run, logs an info-level message and then asks the central data share control to
 * send a cancellation notification.
 */
using UnityEngine;
using DataShare.Behaviours;

namespace Behaviours
{
    public class SendCancellationNotificationRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private CentralDataShareControlBehaviour _dataShareControl;

        public override void Run()
        {
            DebugLogManager.Log("SendCancellationNotificationRunnableBehaviour+SendingCancellationNotification", DebugLogManager.LogLevel.Info, 1u);
            this._dataShareControl.SendCancellationNotification();
        }
    }
}
