using DataShare;
using SpheroUnityPlugin.ByteKeyValueShare;

namespace StagePresentation.Conditions 
{
	/// <summary>
	/// Becomes met when a received message carries the CameraManCancelled key; messages with any
	/// other key are ignored.
	/// </summary>
	public class OnStuntCamCancelled : AbstractCondition
    {
        private IPeripheralToCentralListener _centralListener;
        public OnStuntCamCancelled (IPeripheralToCentralListener centralListener, int resoultionCode = 0) : base (resoultionCode)
        {
            _centralListener = centralListener;
            _centralListener.ReceivedData += HandleReceivedData;
        }

        void HandleReceivedData (object sender, ReceivedMessageEventArgs e)
        {
			if (e.Key == (byte)ByteMessageKeys.CameraManCancelled)
			{
				Evaluate();
			}
        }

        protected override void CleanupConditions ()
        {
            if (_centralListener != null)
            {
                _centralListener.ReceivedData -= HandleReceivedData;
            }
        }
    }
}
