/*
 * Runs one theme change at a time. ChangeTheme calls InitializeOval, sends the theme program once
 * OvalInitialized fires, and after the next OvalSent sends the launch string and raises
 * ThemeChanged. Each handler detaches itself, so a later change starts with fresh subscriptions.
 * Calls made while IsChanging is true are ignored, not queued.
 */
using System;
using Oval;
using SpheroUnityPlugin;

namespace ColorThemes {
    public class ColorThemeChanger {

        private IOvalInitializer _ovalInitializer;
        private IOvalSender _ovalSender;
        private string _themeProgram;

        public ColorThemeChanger(IOvalInitializer ovalInitializer, IOvalSender ovalSender) {
            IsChanging = false;
            _ovalInitializer = ovalInitializer;
            _ovalSender = ovalSender;
        }

        public bool IsChanging { get; private set; }

        public void ChangeTheme(string colorThemeProgram) {
            if (!IsChanging) {
                IsChanging = true;
                // The program is kept until OvalInitialized, because it is sent from that handler
                // rather than here.
                _themeProgram = colorThemeProgram;
                _ovalInitializer.OvalInitialized += HandleOvalInitialized;
                _ovalInitializer.InitializeOval();
            }
        }

        private void HandleOvalInitialized(IRobot robot) {
            _ovalInitializer.OvalInitialized -= HandleOvalInitialized;
            _ovalSender.OvalSent += HandleOvalReceived;
            _ovalSender.SendOval(_themeProgram);
        }

        private void HandleOvalReceived(object sender, System.EventArgs e) {
            // IsChanging clears before ThemeChanged fires, so subscribers may start another change
            // from their handler.
            IsChanging = false;
            _ovalSender.OvalSent -= HandleOvalReceived;
            _ovalSender.SendOval(OvalHelper.GetLaunchString());
            if (ThemeChanged != null) {
                ThemeChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> ThemeChanged;
    }
}
