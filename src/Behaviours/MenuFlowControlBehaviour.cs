/*
 * Coordinates the menu's sub-screens: customize, settings, advanced settings, help and moves list.
 * At most one is open at a time, because each menu-bar click dismisses the others before showing
 * its own. Each instance field is non-null only while its screen is shown. The Show methods create
 * a screen from its prefab and subscribe to its events, and the Dismiss methods reverse that and
 * null the field. DismissAll closes everything and raises ReadyToDismiss for the owner.
 * Replay-tutorial and force-firmware requests also raise their own events.
 */
using UnityEngine;
using System;
using StagePresentation.Behaviours;

namespace Behaviours
{
    public class MenuFlowControlBehaviour : MonoBehaviour
    {
        [SerializeField] private MenuBarButtonStateBehaviour _menuBar;
        [SerializeField] private ShowRootWithSettingsEventsBehaviour _settingsPrefab;
        [SerializeField] private ShowRootAdvancedSettingsBehaviour _advancedSettingsPrefab;
        [SerializeField] private ShowRootWithClickDismissBehaviour _customizePrefab;
        [SerializeField] private ShowRootWithClickDismissBehaviour _helpPrefab;
        [SerializeField] private ShowRootBehaviour _moveListPrefab;

        /// <summary>
        /// Live instances of the prefabs above. A null field means that screen is not open, which
        /// lets the Show methods skip creating a second copy.
        /// </summary>
        private ShowRootWithSettingsEventsBehaviour _settingsInstance;
        private ShowRootAdvancedSettingsBehaviour _advancedSettingsInstance;
        private ShowRootWithClickDismissBehaviour _customizeInstance;
        private ShowRootWithClickDismissBehaviour _helpInstance;
        private ShowRootBehaviour _moveListInstance;
		
		public event EventHandler<EventArgs> ReadyToDismiss;
        public event EventHandler<EventArgs> ReplayTutorials;
        public event EventHandler<EventArgs> ForceFirmwareInitiated;

        void Awake()
        {
            // The menu bar's button events are the only entry point for switching screens, apart
            // from the Back, Advanced, Disconnect and Replay events raised by the screens
            // themselves.
            _menuBar.CustomizeClicked += HandleCustomizeClicked;
            _menuBar.SettingsClicked += HandleSettingsClicked;
            _menuBar.MovesListClicked += HandleMovesListClicked;
			_menuBar.HelpClicked += HandleHelpClicked;
			
        }
		
		private void HandleHelpClicked (object sender, EventArgs e)
		{
			DismissMoveList();
			DismissSettingsMenu();
			DismissAdvancedSettingsMenu();
			DismissCustomizeMenu();
			
			ShowHelpClicked();
		}
		
		private void ShowHelpClicked()
		{
			// A help screen that is already open is kept as is rather than shown a second time.
			if (_helpInstance == null)
			{
				_helpInstance = _helpPrefab.Show();
				_helpInstance.ReadyToDismiss += HandleBackButtonClicked;
			}
		}
		
		private void HandleBackButtonClicked(object sender, EventArgs e)
		{
			DismissAll();
		}
		
		/// <summary>
		/// Closes every screen in turn; each Dismiss method ignores screens that are not open. It
		/// then raises ReadyToDismiss once.
		/// </summary>
		public void DismissAll()
		{
			DismissMoveList();
			DismissCustomizeMenu();
			DismissSettingsMenu();
			DismissHelpMenu();
			DismissAdvancedSettingsMenu();

			EventHandler<EventArgs> handler = ReadyToDismiss;
			if( handler != null )
			{
				handler( this, EventArgs.Empty );
			}
		}

        void Start()
        {
            // Customize is the screen shown when the menu first opens.
            ShowCustomizeMenu();
        }

        void HandleMovesListClicked(object sender, EventArgs e)
        {
            DismissCustomizeMenu();
            DismissSettingsMenu();
			DismissAdvancedSettingsMenu();
			DismissHelpMenu();

			ShowMoveList();
        }

        void HandleSettingsClicked(object sender, EventArgs e)
        {
            DismissCustomizeMenu();
            DismissMoveList();
			DismissHelpMenu();
			DismissAdvancedSettingsMenu();

			ShowSettingsMenu();
        }

        void HandleCustomizeClicked(object sender, EventArgs e)
        {
            DismissMoveList();
            DismissSettingsMenu();
			DismissHelpMenu();
			DismissAdvancedSettingsMenu();

			ShowCustomizeMenu();
        }
		
		private void ShowCustomizeMenu()
		{
			if (_customizeInstance == null)
			{
				_customizeInstance = _customizePrefab.Show();
				_customizeInstance.ReadyToDismiss += HandleBackButtonClicked;
			}
		}

        private void ShowMoveList() 
        {
            if (_moveListInstance == null)
            {
                _moveListInstance = _moveListPrefab.Show();
            }
        }

        private void ShowSettingsMenu()
        {
            if (_settingsInstance == null)
            {
                _settingsInstance = _settingsPrefab.Show();
                // All three subscriptions are removed again in DismissSettingsMenu before the
                // instance is dropped.
                _settingsInstance.BackButtonPressed += HandleBackButtonClicked;
                _settingsInstance.AdvancedSettingsPressed += HandleAdvancedSettingsPressed;
                _settingsInstance.ReplayTutorialsPressed += HandleReplayTutorialsPressed;
            }
        }

        /// <summary>
        /// DismissAll raises ReadyToDismiss first, then ReplayTutorials is raised, then
        /// ReadyToDismiss again. A listener therefore sees the replay request between two dismiss
        /// notifications.
        /// </summary>
        private void HandleReplayTutorialsPressed(object sender, EventArgs e)
        {
            DismissAll();

            // Sending two events seems a bit hefty but we want to guarantee the one controlling menu & actions knows it was a tutorial replay request, 
            // versus a normal ready to dismiss action.  
            if (ReplayTutorials != null)
            {
                ReplayTutorials(this, EventArgs.Empty);
            }

            if (ReadyToDismiss != null)
            {
                ReadyToDismiss(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Replaces the settings screen with the advanced one instead of layering one over the
        /// other.
        /// </summary>
        private void HandleAdvancedSettingsPressed(object sender, EventArgs e)
        {
            DismissSettingsMenu();
            ShowAdvancedSettings();
		}
		
		private void ShowAdvancedSettings()
		{
			if (_advancedSettingsInstance == null)
			{
				_advancedSettingsInstance = _advancedSettingsPrefab.Show();
				_advancedSettingsInstance.BackButtonClicked += HandleDismissAdvancedSettings;
				_advancedSettingsInstance.DisconnectClicked += HandleDisconnectClicked;
                _advancedSettingsInstance.ForceFirmwareClicked += HandleForceFirmwareClicked;
			}
		}

        /// <summary>
        /// The order is the same as for tutorial replay: ReadyToDismiss from DismissAll, then
        /// ForceFirmwareInitiated, then ReadyToDismiss again.
        /// </summary>
        private void HandleForceFirmwareClicked(object sender, EventArgs e)
        {
            DismissAll();

            if (ForceFirmwareInitiated != null)
            {
                ForceFirmwareInitiated(this, EventArgs.Empty);
            }

            if (ReadyToDismiss != null)
            {
                ReadyToDismiss(this, EventArgs.Empty);
            }
        }

        private void DismissHelpMenu()
        {
            if (_helpInstance != null)
            {
                // Unsubscribing before Dismiss stops a late ReadyToDismiss from this instance from
                // calling DismissAll.
                _helpInstance.ReadyToDismiss -= HandleBackButtonClicked;
                _helpInstance.Dismiss();
                _helpInstance = null;
            }
        }

		/// <summary>
		/// Closes everything. Listeners receive ReadyToDismiss from DismissAll and then once more
		/// here.
		/// </summary>
		private void HandleDisconnectClicked(object sender, EventArgs e)
		{
            DismissAll();

            if (ReadyToDismiss != null)
            {
                ReadyToDismiss(this, EventArgs.Empty);
            }
		}

        private void DismissAdvancedSettingsMenu()
        {
            if (_advancedSettingsInstance != null)
            {
                _advancedSettingsInstance.BackButtonClicked -= HandleDismissAdvancedSettings;
                _advancedSettingsInstance.DisconnectClicked -= HandleDisconnectClicked;
                _advancedSettingsInstance.ForceFirmwareClicked -= HandleForceFirmwareClicked;
        
                _advancedSettingsInstance.Dismiss();
                _advancedSettingsInstance = null;
            }
        }
		
		/// <summary>
		/// Back from advanced settings returns to the settings screen rather than closing the whole
		/// menu.
		/// </summary>
		private void HandleDismissAdvancedSettings(object sender, EventArgs e)
		{
			DismissAdvancedSettingsMenu();
            ShowSettingsMenu();
		}

        private void DismissSettingsMenu()
        {
            if (_settingsInstance != null)
            {
                _settingsInstance.BackButtonPressed -= HandleBackButtonClicked;
                _settingsInstance.AdvancedSettingsPressed -= HandleAdvancedSettingsPressed;
                _settingsInstance.ReplayTutorialsPressed -= HandleReplayTutorialsPressed;
                _settingsInstance.Dismiss();
                _settingsInstance = null;
            }
        }

        private void DismissMoveList()
        {
            if (_moveListInstance != null)
            {
                _moveListInstance.Dismiss();
                _moveListInstance = null;
            }
        }

        private void DismissCustomizeMenu()
        {
            if (_customizeInstance != null)
            {
                _customizeInstance.Dismiss();
                _customizeInstance = null;
            }

        }
    }
}
