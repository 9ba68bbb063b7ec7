/*
 * Turns clicks on the advanced settings panel's back, disconnect and force-firmware buttons into
 * public events for other code to handle. The device's system back action is routed to the same
 * BackButtonClicked event. The disconnect and force-firmware events are raised only while the
 * robot captured in Awake exists and reports itself online. If no robot was connected when Awake
 * ran, those two buttons do nothing.
 */
using System;
using SpheroUnityPlugin;
using UnityEngine;

namespace Behaviours
{
	public class ShowRootAdvancedSettingsBehaviour : AbstractShowRootBehaviour<ShowRootAdvancedSettingsBehaviour>
	{
		[SerializeField]
		private SendEventOnClickBehaviour _backButton;
		
		[SerializeField]
		private SendEventOnClickBehaviour _disconnectButton;
		
		[SerializeField]
		private SendEventOnClickBehaviour _forceFirmwareUpdateButton;

		public event EventHandler<System.EventArgs> BackButtonClicked;

		public event EventHandler<System.EventArgs> DisconnectClicked;

		public event EventHandler<System.EventArgs> ForceFirmwareClicked;

		private BackButtonPressedBehaviour _systemBackButtonPressed;

		private void Awake()
		{
			// Cached so that OnDestroy unregisters from the same instance; the listener itself is
			// only added later, in Start.
			_systemBackButtonPressed = BackButtonPressedBehaviour.Instance;

			_disconnectButton.Clicked += HandleDisconnectClicked;
			_forceFirmwareUpdateButton.Clicked += HandleForceFirmwareClicked;
			_backButton.Clicked += HandleBackButtonClicked;

			if( RobotProvider.Instance != null )
			{
				// Only the first connected robot is taken, and _robot is assigned nowhere else, so
				// a robot that connects after Awake is never seen here.
				if( RobotProvider.Instance.ConnectedRobots.Count > 0 )
				{
					_robot = (Ollie)RobotProvider.Instance.ConnectedRobots[0];
				}
			}
		}
		
		private void Start()
		{
			// Uses the same send method as the on-screen back button, so both inputs raise one
			// identical BackButtonClicked event.
			_systemBackButtonPressed.AddActionListener( SendBackButtonClickedEvent );
		}

		private void OnDestroy()
		{
			if( _systemBackButtonPressed != null )
			{
				_systemBackButtonPressed.RemoveActionListener( SendBackButtonClickedEvent );
			}
		}

		private void HandleBackButtonClicked( object sender, System.EventArgs e )
		{
			SendBackButtonClickedEvent();
		}
		
		private void SendBackButtonClickedEvent()
		{
			if( BackButtonClicked != null )
			{
				BackButtonClicked( this, System.EventArgs.Empty );
			}
		}
		
		private void HandleForceFirmwareClicked( object sender, System.EventArgs e )
		{
			// All three conditions must hold; otherwise the click is dropped silently and no event
			// is raised.
			if( ForceFirmwareClicked != null && _robot != null && _robot.IsOnline )
			{
				ForceFirmwareClicked( this, System.EventArgs.Empty );
			}
		}

		private void HandleDisconnectClicked( object sender, System.EventArgs e )
		{
			if( DisconnectClicked != null && _robot != null && _robot.IsOnline )
			{
				DisconnectClicked( this, System.EventArgs.Empty );
			}
		}
		private Ollie _robot;
	}
}
