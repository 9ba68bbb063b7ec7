using UnityEngine;

/// <summary>
/// Reacts to the monitor's connecting event by setting the label to a fixed connecting text and
/// playing the animation from a configured frame. The event is acted on only when its state is
/// Connecting.
/// </summary>
public class PlayAnimationIfConnectingBehaviour : MonoBehaviour 
{
    [SerializeField]
    ConnectionStateMonitorBehaviour _connectionStateMonitorBehaviour;

    [SerializeField]
    AfterEffectAnimation _animation;

    [SerializeField]
    UILabel _connectingLabel;

    bool _neededUpdate;

    [SerializeField]
    int _startAnimationFromFrame;
	
    void Awake()
    {
        _connectionStateMonitorBehaviour.RobotConnecting += HandleRobotConnecting;
    }

    void HandleRobotConnecting(object sender, RobotConnectionEventArgs e)
    {
        // The connecting event carries a state of its own, and any value other than Connecting
        // leaves the label and animation untouched.
        if (e.ConnectionState == Connection.ConnectionState.Connecting)
        {
            _connectingLabel.text = "Connecting...";
            PlayAnimation();
        }
    }

    void PlayAnimation()
    {
        _animation.GoToAndPlay(_startAnimationFromFrame);
    }
}
