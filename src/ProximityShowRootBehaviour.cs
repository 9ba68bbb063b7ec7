using Behaviours;
using Connection;
using UnityEngine;


/// <summary>
/// Hands the state monitor that the base class passes to OnStateMonitorSet on to the seeking
/// animation, so the animation's signal display follows that same monitor.
/// </summary>
public class ProximityShowRootBehaviour : ConnectionMonitorShowRootBehaviour
{
    [SerializeField]
    PlayAnimationWhileSeekingBehaviour _seekingAnimation;

    protected override void OnStateMonitorSet(IConnectionStateMonitor monitor)
    {
        _seekingAnimation.StateMonitor = monitor;
    }
}
