/*
 * Keeps a label and background in step with the robot connection state reported by a state
 * monitor. Awake subscribes to the monitor's connecting, connected and disconnected events, and
 * OnDestroy removes those subscriptions. Start sets the not-connected text. Each handler rewrites
 * the label. After a connection, a coroutine waits the dismiss delay, then empties the label and
 * hides the background; a later disconnect shows the background again.
 */
using UnityEngine;
using System.Collections;
using Connection;

namespace Behaviours
{
    public class NotConnectedNoticeBehaviour : MonoBehaviour
    {
        [SerializeField]
        ConnectionStateMonitorBehaviour _stateMonitor;

        [SerializeField]
        UILabel _label;

        [SerializeField]
        UISprite _background;

        [SerializeField]
        string _notConnectedText = "Not Connected";

        [SerializeField]
        string _connectingText = "Connecting ...";

        [SerializeField]
        string _connectedText = "Connected!";

        [SerializeField]
        [Tooltip("This is the amount of time, in seconds, before the label will dismiss after connecting.")]
        float _dismissDelay = 2.0F;

        /// <summary>
        /// Subscribing here happens before any Start runs, so no connection event reaching this
        /// object is missed. The monitor must be assigned, because a missing reference throws here.
        /// </summary>
        void Awake()
        {
            _stateMonitor.RobotConnecting += HandleRobotConnecting;
            _stateMonitor.RobotConnected += HandleRobotConnected;
            _stateMonitor.RobotDisconnected += HandleRobotDisconnected;
        }

        void Start()
        {
            _label.text = _notConnectedText;
        }

        void OnDestroy()
        {
            if (_stateMonitor != null)
            {
                _stateMonitor.RobotConnecting -= HandleRobotConnecting;
                _stateMonitor.RobotConnected -= HandleRobotConnected;
                _stateMonitor.RobotDisconnected -= HandleRobotDisconnected;
            }
        }

        /// <summary>
        /// Re-activates the background, which DismissAfterDelay may have hidden, so the notice
        /// reappears after each drop.
        /// </summary>
        void HandleRobotDisconnected(object sender, RobotConnectionEventArgs e)
        {
            _label.text = _notConnectedText;

            _background.gameObject.SetActive(true);
        }

        void HandleRobotConnecting(object sender, RobotConnectionEventArgs e)
        {
            _label.text = _connectingText;
        }

        void HandleRobotConnected(object sender, System.EventArgs e)
        {
            _label.text = _connectedText;
            // Each connected event starts its own coroutine, so two connections in quick
            // succession schedule two dismissals.
            StartCoroutine(DismissAfterDelay());
        }

        IEnumerator DismissAfterDelay()
        {
            yield return new WaitForSeconds(_dismissDelay);

            // The label is only emptied, while the background object is deactivated, so the next
            // state change can simply rewrite the text.
            _label.text = string.Empty;

            _background.gameObject.SetActive(false);
        }
    }
}
