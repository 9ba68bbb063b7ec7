using UnityEngine;
using System.Collections;
using SpheroUnityPlugin.Language;

public class LoggingOvalMessengerBehaviour : MonoBehaviour, IOvalControl
{
	/// <summary>
	/// An reference to a gameObject which contains a behaviour that implements 
	/// IRadioAckNotifier, for the purpose of sending and handling 
	/// Oval acknowledgements via unity.
	/// </summary>
	[SerializeField]
	LoggingAckReporterBehaviour _ackReporter;

	LoggingOvalMessenger _loggingMessenger;

	[SerializeField]
	bool _log = true;

	[SerializeField]
	bool _sendAutoAcks = true;

	/// <summary>
	/// The amount of time, in seconds, after the oval logic methods
	/// are called before ack events are manually raised.
	/// 
	/// The real firmware takes a bit of time to send her acks - so we
	/// need to buffer our acks in our testing scenarios to simulate this.
	/// </summary>
	[SerializeField]
	float _delayTime = 0.2F;

    public bool UseApiResponses { get; set;}
	
	// Use this for initialization
	void Awake () 
	{
		// Built in Awake, so serialized _log and _delayTime are read as set in the inspector;
		// later changes to _delayTime are not copied to the messenger.
		_loggingMessenger = new LoggingOvalMessenger(_log);
		_loggingMessenger.DelayTime = _delayTime;
	}

    void OnDestroy()
    {
        StopAllCoroutines();
    }

	#region IOvalControl implementation

    public event OvalControlInitializedHandler Initialized;

    public void Initialize()
    {
    }

    public void ForceGlobalAllocationOnNextCompile()
    {
    }

    public bool EnableCompileReportOutput { get; set; }

	public event OvalNotificationReceivedDelegate OvalNotificationReceived;

	public event OvalQueueEmptiedDelegate OvalQueueEmptied;

	public event OvalAckReceivedDelegate OvalAckReceived;

	public event OvmDidResetDelegate OvmDidReset;

	public event OvalStashHashChangedDelegate OvalStashHashChanged;

	public event SynchronizeProgramsCompleteDelegate SynchronizeProgramsComplete;
	
	public void SynchronizePrograms (int stashId, uint stashHash, string[] programs)
	{
		_loggingMessenger.SynchronizePrograms (stashId, stashHash, programs);

		StartCoroutine(SendDelayedAckEvent());
	}
	
	/// <summary>
	/// Only this overload checks the messenger for null; the others throw if called before Awake
	/// has run.
	/// </summary>
	public void SendOval (string program)
	{
		if(_loggingMessenger != null)
		{
			_loggingMessenger.SendOval(program);

			StartCoroutine(SendDelayedAckEvent());
		}
	}

    public void SendOval(string[] programs)
    {
        _loggingMessenger.SendOval(programs);

        StartCoroutine(SendDelayedAckEvent());
    }
	
	public void ResetOvm ()
	{
		_loggingMessenger.ResetOvm();
		
		StartCoroutine(SendDelayedAckEvent());
	}

	/// <summary>
	/// With _sendAutoAcks off the coroutine ends at once and no ack is ever raised; with no ack
	/// reporter the delay still elapses but nothing is sent.
	/// </summary>
	IEnumerator SendDelayedAckEvent()
	{
		if(_sendAutoAcks)
		{
			yield return new WaitForSeconds(_delayTime);

			if(_ackReporter != null)
			{
				_ackReporter.SendRadioAckEvent();
			}
		}
	}

	#endregion

    public void FireOvalEvent(float[] values)
    {
        if (OvalNotificationReceived != null)
        {
            // The sender is always null here, so handlers must not rely on it.
            OvalNotificationReceived(null, values);
        }
    }
}
