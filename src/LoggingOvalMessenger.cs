/// <summary>
/// Logs the Oval calls it gets instead of sending them to a robot.
/// </summary>
public class LoggingOvalMessenger
{
	private bool _log;

	public LoggingOvalMessenger(bool log)
	{
		_log = log;
	}

	/// <summary>
	/// Seconds after which the caller raises the ack; only shown in the log.
	/// </summary>
	public float DelayTime { get; set; }

	public void SynchronizePrograms(int stashId, uint stashHash, string[] programs)
	{
		Log("SynchronizePrograms: stash " + stashId + " hash " + stashHash + " programs " + programs.Length);
	}

	public void SendOval(string program)
	{
		Log("SendOval: " + program);
	}

	public void SendOval(string[] programs)
	{
		Log("SendOval: " + string.Join("\n", programs));
	}

	public void ResetOvm()
	{
		Log("ResetOvm");
	}

	private void Log(string message)
	{
		if (_log)
		{
			DebugLogManager.Log("LoggingOvalMessenger+" + message + " (ack in " + DelayTime + " s)");
		}
	}
}
