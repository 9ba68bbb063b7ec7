/*
 * Fetches the lazily created byte-key-value share central in Awake and, on each click, logs and
 * asks it to stop discovery. OnDestroy clears the reference, after which a click only logs.
 */
using UnityEngine;
using SpheroUnityPlugin.ByteKeyValueShare;
using SpheroUnityPlugin.Utils;

namespace DataShare.Behaviours
{
	/// <summary>
	/// RequireComponent makes Unity add a BoxCollider whenever this component is added.
	/// </summary>
	[RequireComponent (typeof (BoxCollider))]
	public class StopDiscoveryOnClickBehaviour : MonoBehaviour
	{
		private const string Tag = "StopDiscoveryOnClickBehaviour+";

		private ICentral _dataShareManager;

		private void Awake ()
		{
			_dataShareManager = LazySingleton<SpheroUnityPlugin.Platform.ByteKeyValueShare.Central>.Instance;
		}

		private void OnDestroy ()
		{
			_dataShareManager = null;
		}

		private void OnClick ()
		{
			DebugLogManager.Log (Tag + "Stopping Discovery", DebugLogManager.LogLevel.Info);
			if (_dataShareManager != null)
			{
				_dataShareManager.StopDiscovery ();
			}
		}
	}
}
