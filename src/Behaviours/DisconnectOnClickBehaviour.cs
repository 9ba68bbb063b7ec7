/*
 * When the linked click component raises Clicked, asks the robot provider to disconnect its
 * robots. It does nothing if there is no provider or no robot is connected.
 */
using System;
using UnityEngine;
using SpheroUnityPlugin;

namespace Behaviours
{
	public class DisconnectOnClickBehaviour : MonoBehaviour
	{
		[SerializeField]
		private SendEventOnClickBehaviour _onClick;

		private void Awake ()
		{
			// _onClick must be assigned; Awake does not check it.
			_onClick.Clicked += HandleClicked;
		}

		private void HandleClicked (object sender, EventArgs e)
		{
			RobotProvider provider = RobotProvider.Instance;
			if (provider != null && provider.ConnectedRobots.Count > 0)
			{
				provider.DisconnectRobots ();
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
