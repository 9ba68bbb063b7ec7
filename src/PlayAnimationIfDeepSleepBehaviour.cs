using UnityEngine;

/// <summary>
/// Plays the animation from Start and stops it on each signal strength update from the state
/// monitor. Playback therefore lasts only until some signal is first reported.
/// </summary>
public class PlayAnimationIfDeepSleepBehaviour : MonoBehaviour 
{
    [SerializeField]
    ConnectionStateMonitorBehaviour _stateMonitor;

    [SerializeField]
    AfterEffectAnimation _animation;

    void Awake()
    {
        _stateMonitor.SignalStrengthUpdated += HandleSignalStrengthUpdated;
    }

    void Start()
    {
        _animation.Play();
    }

    void HandleSignalStrengthUpdated(object sender, SignalStrengthEventArgs e)
    {
        _animation.Stop();
    }
}
