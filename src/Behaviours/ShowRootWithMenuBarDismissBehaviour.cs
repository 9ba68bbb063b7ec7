/*
 * Relays outcomes from the settings stage, the advanced settings stage and the menu flow as three
 * events: ReadyToDismiss, ReplayTutorials and ForceFirmwareInitiated. Stage results are matched by
 * comparing each stage's integer resolution code with the ConditionResolution fields set in the
 * inspector. Those inspector values therefore decide which stage result means what. The menu
 * flow's own events are forwarded unchanged, with this object as sender.
 */
using System;
using StagePresentation.Behaviours;
using UnityEngine;
using StagePresentation;

namespace Behaviours
{
	public class ShowRootWithMenuBarDismissBehaviour : AbstractShowRootBehaviour<ShowRootWithMenuBarDismissBehaviour>
	{
		public event EventHandler<System.EventArgs> ReadyToDismiss;

		public event EventHandler<System.EventArgs> ReplayTutorials;

		public event EventHandler<System.EventArgs> ForceFirmwareInitiated;

		[SerializeField]
		private StageBehaviour _settingsStage;

		[SerializeField]
		private StageBehaviour _advancedSettingsStage;

		[SerializeField]
		private MenuFlowControlBehaviour _menuFlow;

		/// <summary>
		/// Cast to int and compared with the settings stage's resolution code; the default
		/// HelpClicked marks a request to replay tutorials.
		/// </summary>
		[SerializeField]
		private ConditionResolution _startTutorialResolutionCode = ConditionResolution.HelpClicked;

		/// <summary>
		/// Cast to int and compared with the advanced settings stage's resolution code; the default
		/// ClickedOption1 marks a firmware update request.
		/// </summary>
		[SerializeField]
		private ConditionResolution _firmwareUpdateResolutionCode = ConditionResolution.ClickedOption1;

		private void Awake()
		{
			// Stage results arrive through these Ended events, the menu panels' through the flow's.
			_settingsStage.Ended += HandleSettingsEnded;
			_advancedSettingsStage.Ended += HandleAdvancedSettingsEnded;
			_menuFlow.ReadyToDismiss += HandleReadyToDismiss;
			_menuFlow.ReplayTutorials += HandleReplayTutorials;
			_menuFlow.ForceFirmwareInitiated += HandleForceFirmwareInitiated;
		}
		
		private void OnDestroy()
		{
		}

		private void HandleAdvancedSettingsEnded( object sender, StageEndedEventArgs e )
		{
            // Any other result from the advanced settings stage is ignored. With the default
            // ClickedOption1, only that result raises ForceFirmwareInitiated.
            if (e.ResolutionCode == (int)_firmwareUpdateResolutionCode)
            {
                if (ForceFirmwareInitiated != null)
                {
                    ForceFirmwareInitiated(this, System.EventArgs.Empty);
                }
            }
		}

		private void HandleSettingsEnded( object sender, StageEndedEventArgs e )
		{
			// Only the resolution matching _startTutorialResolutionCode, HelpClicked by default,
			// raises ReplayTutorials; any other result closes the menu's panels and raises ReadyToDismiss.
			if( e.ResolutionCode == (int)_startTutorialResolutionCode )
			{
				if( ReplayTutorials != null )
				{
					ReplayTutorials( this, System.EventArgs.Empty );
				}
			}
			else
			{
				_menuFlow.DismissAll();
			}
		}
		
		/// <summary>
		/// ForceFirmwareInitiated can come either from the advanced settings stage or from the menu
		/// flow, so listeners receive the same event from both paths.
		/// </summary>
		private void HandleForceFirmwareInitiated( object sender, System.EventArgs e )
		{
			if( ForceFirmwareInitiated != null )
			{
				ForceFirmwareInitiated( this, System.EventArgs.Empty );
			}
		}
		
		/// <summary>
		/// ReplayTutorials likewise has two sources: the settings stage's matching result and this
		/// forwarded menu flow event.
		/// </summary>
		private void HandleReplayTutorials( object sender, System.EventArgs e )
		{
			if( ReplayTutorials != null )
			{
				ReplayTutorials( this, System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// ReadyToDismiss is raised only when the menu flow reports it, not directly by a stage
		/// result.
		/// </summary>
		private void HandleReadyToDismiss( object sender, System.EventArgs e )
		{
			if( ReadyToDismiss != null )
			{
				ReadyToDismiss( this, System.EventArgs.Empty );
			}
		}
	}
}
