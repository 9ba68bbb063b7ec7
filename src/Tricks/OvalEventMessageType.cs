using Oval;

namespace Tricks
{
    /// <summary>
    /// These are the kinds of event messages that robot programs send about tricks.
    /// </summary>
    public enum OvalEventMessageType
    {
        /// <summary>
        /// Unallocated comes first, so a zero value means no message type has been set.
        /// </summary>
        Unallocated,
        // an update message that comes from the robot, requires parameters
        Update,
        // a regular message sent on jump land to make you jump
        JumpLanded,
        // end a chain which is when the tricks are cashed out
        EndChain,
        // end the current trick you're doing without stopping the chain
        EndTrick,
        // when you've stalled on a trick
        StallTrick,
        // a drift trick has occurred and we should display it
        DriftTrick
    }
}
