using UnityEngine;


/// <summary>
/// Hands the logging mocks to the connection singleton so a connection can be simulated without a
/// robot.
/// </summary>
public class MockConnectionInjectorBehaviour : MonoBehaviour 
{
	private ConnectionControlSingleton _connectionControl;

	/// <summary>
	/// This gameObject must contain a behaviour which implements the 
	/// IDriveable interface.
	/// </summary>
	[SerializeField]
	private LoggingDriveableBehaviour _driveable;

	[SerializeField]
	private LoggingLEDHandlerBehaviour _lEDHandler;

	/// <summary>
	/// This gameObject must contain a behaviour which implements the
	/// IRadioAckNotifier interface.
	/// </summary>
	[SerializeField]
	LoggingAckReporterBehaviour _ackReporter;

	[SerializeField]
	private LoggingOvalMessengerBehaviour _ovalMessenger;

    [SerializeField]
    private AutoResponsePowerStateMonitorBehaviour _powerMonitor;

    public LoggingOvalMessengerBehaviour OvalMessenger
    {
        get
        {
            return _ovalMessenger;
        }
    }

	// Use this for initialization
	void Start () 
	{
		// Fetched in Start, so InjectConnection called before this object's Start throws on a null
		// reference.
		_connectionControl = SingletonBehaviour<ConnectionControlSingleton>.Instance;
	}
	
	/// <summary>
	/// This method should be called by developers manually when they are ready
	/// for a connection to be established by the controller.
	/// 
	/// e.g. on touch down on a gui control
	/// </summary>
	public void InjectConnection ()
	{
        // Argument order must match InitializeNewConnection; any unassigned field is passed as
        // null.
        _connectionControl.InitializeNewConnection(_driveable, _lEDHandler, _ackReporter, _ovalMessenger, _powerMonitor);
	}
}
