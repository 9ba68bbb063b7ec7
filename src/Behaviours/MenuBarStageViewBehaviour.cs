/*
 * Builds the color-theme dependencies once the connection control reports that it is initialized,
 * and gives them to the menu bar show root each time this view is shown. The theme changer and the
 * dependencies share the oval initializer and message queue from the event arguments.
 */
using UnityEngine;
using StagePresentation.Behaviours;
using Connection;
using ColorThemes;

namespace Behaviours
{
    public class MenuBarStageViewBehaviour : AbstractStageViewBehaviour<MenuBarShowRootBehaviour>
    {
        [SerializeField] private ConnectionControlBehaviour _connectionControl;
        [SerializeField] private ColorThemeListBehaviour _colorThemeList;

        private ColorThemeSelectionDependencies _dependencies;

        private void Awake()
        {
            _connectionControl.Initialized += HandleInitialized;
		}

        private void OnDestroy()
        {
            if (_connectionControl != null)
            {
                _connectionControl.Initialized -= HandleInitialized;
            }
        }

        private void HandleInitialized (object sender, ConnectionInitializedEventArgs e)
        {
            // Each Initialized event replaces the dependencies, so views shown afterwards receive
            // the newest set.
            var colorThemeChanger = new ColorThemeChanger(e.OvalInitializer, e.MessageQueue);
            _dependencies = new ColorThemeSelectionDependencies()
            {
				ColorThemeList = _colorThemeList,
                OvalInitializer = e.OvalInitializer,
                OvalSender = e.MessageQueue,
                ColorThemeChanger = colorThemeChanger,
            };
        }

        protected override void OnShow(MenuBarShowRootBehaviour viewInstance)
        {
            // If the view is shown before Initialized fires, _dependencies is still null and null
            // is passed on.
            viewInstance.ColorThemeSelectionDependences = _dependencies;
        }
    }
}
