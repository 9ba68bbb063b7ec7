/*
 * When run, asks the serialized report sender to send its report.
 */
using StagePresentation.Behaviours;
using UnityEngine;

namespace Behaviours 
{
    public class SendReportedRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private SendReportBehaviour _reporter;

        public override void Run()
        {
            _reporter.SendReport();
        }
    }
}
