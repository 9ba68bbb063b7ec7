using System;
using System.Collections.Generic;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Language;

namespace Oval
{
    /// <summary>
    /// Sends Oval messages one at a time: the next goes out only after the robot acks the previous
    /// one. Messages go in the order they arrive; of the unqueued ones only the latest is kept, in
    /// its place. While disabled or without a control, messages are dropped.
    /// </summary>
    public class OvalMessageQueue : IOvalSender
    {
        private readonly Queue<string> _queue = new Queue<string>();
        private string _unqueued;
        private int _queuedBeforeUnqueued;
        private bool _awaitingAck;
        private IOvalControl _ovalControl;
        private IRadioAckNotifier _radioAckReporter;

        public event EventHandler<EventArgs> OvalSent;

        public bool Enabled { get; set; }

        /// <summary>
        /// A new control has nothing in flight, so an ack still awaited from the old one is
        /// forgotten.
        /// </summary>
        public IOvalControl OvalControl
        {
            set
            {
                _ovalControl = value;
                _awaitingAck = false;
            }
        }

        public IRadioAckNotifier RadioAckReporter
        {
            set
            {
                if (_radioAckReporter != null)
                {
                    _radioAckReporter.RadioAckReceived -= HandleRadioAckReceived;
                }
                _radioAckReporter = value;
                if (_radioAckReporter != null)
                {
                    _radioAckReporter.RadioAckReceived += HandleRadioAckReceived;
                }
            }
        }

        public void SendOval(string message)
        {
            if (CanSend())
            {
                _queue.Enqueue(message);
                SendNext();
            }
        }

        public void SendOvalUnqueued(string message)
        {
            if (CanSend())
            {
                _unqueued = message;
                _queuedBeforeUnqueued = _queue.Count;
                SendNext();
            }
        }

        public void ClearUnqueuedOval()
        {
            _unqueued = null;
        }

        /// <summary>
        /// Drops every pending message and stops listening for acks.
        /// </summary>
        public void Dismiss()
        {
            RadioAckReporter = null;
            _ovalControl = null;
            _queue.Clear();
            _unqueued = null;
            _awaitingAck = false;
        }

        private bool CanSend()
        {
            return Enabled && _ovalControl != null;
        }

        private void HandleRadioAckReceived(IRobot robot)
        {
            _awaitingAck = false;
            SendNext();
        }

        private void SendNext()
        {
            if (_awaitingAck || !CanSend())
            {
                return;
            }
            string message;
            if (_unqueued != null && _queuedBeforeUnqueued == 0)
            {
                message = _unqueued;
                _unqueued = null;
            }
            else if (_queue.Count > 0)
            {
                message = _queue.Dequeue();
                _queuedBeforeUnqueued--;
            }
            else
            {
                return;
            }
            // Marked before sending, so a message sent from an OvalSent handler waits its turn.
            _awaitingAck = true;
            _ovalControl.SendOval(message);
            if (OvalSent != null)
            {
                OvalSent(this, EventArgs.Empty);
            }
        }
    }
}
