/*
 * Stands in for an OVAL control: it accepts every IOvalControl call and either does nothing or
 * writes an Info-level line to DebugLogManager. No program is compiled, sent or queued, so the
 * logged text is the only trace of what a caller sent. The class keeps no state beyond the two
 * auto-properties the interface requires, and none of its events is raised here.
 */
using SpheroUnityPlugin.Language;

namespace Controllers.Mocks
{
    public class LoggingOvalReceiver : IOvalControl
    {
		public LoggingOvalReceiver()
		{
		}

        #region IOvalControl implementation

        public void Initialize()
        {
        }
         
        public void ForceGlobalAllocationOnNextCompile()
        {
        }

        public bool EnableCompileReportOutput { get; set; }

        public event OvalControlInitializedHandler Initialized;
        public bool UseApiResponses { get; set; }
        #region IOvalControl implementation
        public event OvalNotificationReceivedDelegate OvalNotificationReceived;
        public event OvalQueueEmptiedDelegate OvalQueueEmptied;
        public event OvalAckReceivedDelegate OvalAckReceived;
        public event OvmDidResetDelegate OvmDidReset;
        public event OvalStashHashChangedDelegate OvalStashHashChanged;
        public event SynchronizeProgramsCompleteDelegate SynchronizeProgramsComplete;
        #endregion

        public void SynchronizePrograms(int stashId, uint stashHash, string[] programs)
        {
            
        }

        public void SendOval(string[] programs)
        {
            // Only a fixed label is logged; the program texts themselves are not written out.
            DebugLogManager.Log("LoggingOvalReceiver+Sending Programs", DebugLogManager.LogLevel.Info, 1u);
        }

        public void SendOvalWithResponse (string oval)
        {
            // The OVAL text is appended straight after the label with no separator between them.
            DebugLogManager.Log("LoggingOvalReceiver+SendOvalWithResponse" + oval, DebugLogManager.LogLevel.Info, 1u);
        }

        public void SendOvalWithResponse(params string[] ovalPrograms)
        {
            // Concatenating the array itself writes the array object's string form, not the
            // program texts.
            DebugLogManager.Log("LoggingOvalReceiver+SendOvalWithResponse" + ovalPrograms, DebugLogManager.LogLevel.Info, 1u);
        }

        public void SendOval(string oval)
        {
            DebugLogManager.Log("LoggingOvalReceiver+SendOval" + oval, DebugLogManager.LogLevel.Info, 1u);
        }

        public void ResetOvm()
        {
            DebugLogManager.Log("LoggingOvalReceiver+ResetOvm", DebugLogManager.LogLevel.Info, 1u);
        }

        /// <summary>
        /// Accepts the call and does nothing, not even logging.
        /// </summary>
        public void SendOvalWithResponse (string oval, string errorId)
        {
        }
        #endregion
	}
}
