/*
 * When the connection control reports initialization, builds an orbBasic program from the text
 * asset and executes it on the first connected robot. It does nothing when there is no provider,
 * no connected robot or no orbBasic control. OnDestroy removes the subscription made in Awake.
 */
using UnityEngine;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Language;
using SpheroUnityPlugin.Internal.Control;

namespace Behaviours
{
	public class PlayOrbBasicProgramOnConnectionBehaviour : MonoBehaviour
	{
		[SerializeField]
		private ConnectionControlBehaviour _initializationMonitor;
		[SerializeField]
		private TextAsset _program;

		private void Awake ()
		{
			// _initializationMonitor must be assigned; Awake dereferences it without a check.
			_initializationMonitor.Initialized += HandleInitialized;
		}

		private void OnDestroy ()
		{
			if (_initializationMonitor != null)
			{
				_initializationMonitor.Initialized -= HandleInitialized;
			}
		}

		private void HandleInitialized (object sender, Connection.ConnectionInitializedEventArgs e)
		{
			RobotProvider provider = RobotProvider.Instance;
			if (provider != null && provider.ConnectedRobots.Count > 0)
			{
				// The explicit cast throws InvalidCastException if the first robot is not an
				// Ollie.
				var ollie = (Ollie) provider.ConnectedRobots [0];
				OrbBasicControl orbBasicControl = ollie.OrbBasicControl;
				var ovalControl = ollie.OvalControl;

				if (orbBasicControl != null)
				{
					DebugLogManager.Log ("PlayOrbBasicProgramOnConnectionBehaviour+HandleInitialized: making program ...", DebugLogManager.LogLevel.Info);
					var program = new OrbBasicProgram (_program);
					DebugLogManager.Log ("PlayOrbBasicProgramOnConnectionBehaviour+HandleInitialized: made program: " + program, DebugLogManager.LogLevel.Info);
					// Both log lines after this call are written straight away; neither waits for
					// a response from the robot.
					orbBasicControl.ExecuteProgram (program);
					DebugLogManager.Log ("PlayOrbBasicProgramOnConnectionBehaviour+HandleInitialized: loaded program", DebugLogManager.LogLevel.Info);
					DebugLogManager.Log ("PlayOrbBasicProgramOnConnectionBehaviour+HandleInitialized: executed program", DebugLogManager.LogLevel.Info);
				}
			}
		}

		private void Start ()
		{
		}
	}
}
