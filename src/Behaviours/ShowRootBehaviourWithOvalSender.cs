/*
 * Show-root behaviour that takes no action when an Oval sender is set.
 */
using Oval;

namespace Behaviours {
    internal class ShowRootBehaviourWithOvalSender : OvalMessageQueueShowRootBehaviour{
        protected override void OnOvalSenderSet(IOvalSender ovalSender) {
        }
    }
}
