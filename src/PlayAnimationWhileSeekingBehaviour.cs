using UnityEngine;
using Connection;


/// <summary>
/// Turns reported signal strength into a target frame of an animation and plays toward it,
/// backwards when the target is not ahead of the current frame. The monitor arrives through the
/// StateMonitor setter, which moves the strength and connecting subscriptions from any previous
/// monitor to the new one. A connecting event stops the animation.
/// </summary>
public class PlayAnimationWhileSeekingBehaviour : MonoBehaviour
{
    [SerializeField]
    AfterEffectAnimation _animation;

    [SerializeField]
    int _minStrength = 50;

    [SerializeField]
    int _maxStrength = 75;

    [SerializeField]
    int _maxSignalStrength;

    private IConnectionStateMonitor _stateMonitor;
    public IConnectionStateMonitor StateMonitor
    {
        get
        {
            return _stateMonitor;
        }
        // Assigning null throws at the new subscription, after the previous monitor has already
        // been detached.
        set
        {
            if(_stateMonitor != null)
            {
                _stateMonitor.SignalStrengthUpdated -= HandleSignalStrengthUpdated;
                _stateMonitor.RobotConnecting -= HandleRobotConnecting;
            }

            _stateMonitor = value;
            _stateMonitor.SignalStrengthUpdated += HandleSignalStrengthUpdated;
            _stateMonitor.RobotConnecting += HandleRobotConnecting;
        }
    }

    void OnDestroy()
    {
        if (_stateMonitor != null)
        {
            _stateMonitor.SignalStrengthUpdated -= HandleSignalStrengthUpdated;
            _stateMonitor.RobotConnecting -= HandleRobotConnecting;
        }
    }

    void HandleRobotConnecting(object sender, RobotConnectionEventArgs e)
    {
        _animation.Stop();
    }

    void HandleSignalStrengthUpdated(object sender, SignalStrengthEventArgs e)
    {
        int targetFrame = GetTargetFrame(e.Strength);
        
        PlayAnimationToFrame(targetFrame);
    }

    void PlayAnimationToFrame(int targetFrame)
    {
        // The direction must be set before PlayToAndStop. A target equal to the current frame
        // counts as not ahead, so playback is set to run backwards.
        _animation.PlayBackwards = !ShouldMoveForward(targetFrame);
        _animation.PlayToAndStop(targetFrame);
    }

    /// <summary>
    /// Worked example with strength 60, min 50, max 75 and 100 frames: framesPerStrength is 100 /
    /// 25 = 4 by integer division, the difference is 10, and the target is 10 + 10 * 4 = 50.
    /// Strengths below min give a negative target, which is clamped to 0. Large values are capped
    /// at totalFrames. _maxStrength must differ from _minStrength, or the division throws.
    /// </summary>
    int GetTargetFrame(int strength)
    {
        int signalStrengthDifference = strength - _minStrength;
        int framesPerStrength = _animation.totalFrames / (_maxStrength-_minStrength);
        int targetFrame = signalStrengthDifference + signalStrengthDifference * framesPerStrength;
        targetFrame = targetFrame > _animation.totalFrames ? _animation.totalFrames : targetFrame;
        targetFrame = targetFrame < 0 ? 0 : targetFrame;
        return targetFrame;
    }

    bool ShouldMoveForward(int targetFrame)
    {
        return _animation.currentFrame < targetFrame;
    }
}
