/*
 * On click, aborts the orbBasic program on the first connected robot and then erases its stored
 * program, in that order. It does nothing without a provider or a connected robot.
 */
using System;
using UnityEngine;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Internal.Control;

namespace Behaviours
{
	public class StopOrbBasicProgramOnClickBehaviour : MonoBehaviour
	{
		[SerializeField]
		private SendEventOnClickBehaviour _onClick;

		private void Awake ()
		{
			_onClick.Clicked += HandleClicked;
		}

		private void HandleClicked (object sender, EventArgs e)
		{
			RobotProvider provider = RobotProvider.Instance;
			if (provider != null && provider.ConnectedRobots.Count > 0)
			{
				// The robot is used through IRobot with no Ollie cast, so any robot type is
				// accepted here.
				IRobot robot = provider.ConnectedRobots [0];
				OrbBasicControl orbBasicControl = robot.OrbBasicControl;
				orbBasicControl.AbortProgram ();
				orbBasicControl.EraseProgram ();
			}
		}

		private void OnDestroy ()
		{
			if (_onClick != null)
			{
				_onClick.Clicked -= HandleClicked;
			}
		}
	}
}
