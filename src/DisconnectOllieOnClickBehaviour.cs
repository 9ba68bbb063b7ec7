/*
 * Disconnects the robot when the linked click component fires, but only when the robot provider
 * reports exactly one connected robot.
 */
using System;
using UnityEngine;
using SpheroUnityPlugin;

public class DisconnectOllieOnClickBehaviour : MonoBehaviour
{
	[SerializeField]
	private SendEventOnClickBehaviour _clickBehaviour;

	private RobotProvider _RobotProvider;

	#region Initialization
	void Awake()
	{
		// The provider instance is cached once, in Awake.
		_RobotProvider = RobotProvider.Instance;
		_clickBehaviour.Clicked += HandleClicked;
	}
	#endregion
	void OnDestroy()
	{
		if(_clickBehaviour != null)
		{
			_clickBehaviour.Clicked -= HandleClicked;
		}
	}
	
	private void HandleClicked(object sender, EventArgs e)
	{
		DebugLogManager.Log("Using robot provider: " + _RobotProvider, DebugLogManager.LogLevel.Info, 1);
		// With zero connected robots, or more than one, nothing is disconnected and the click has
		// no effect.
		if(_RobotProvider != null && _RobotProvider.ConnectedRobots.Count == 1)
		{
			DebugLogManager.Log("DisconnectOllieOnClickBehaviour+Disconnecting", DebugLogManager.LogLevel.Info, 1);
			_RobotProvider.ConnectedRobots[0].Disconnect();
		}
	}
}
