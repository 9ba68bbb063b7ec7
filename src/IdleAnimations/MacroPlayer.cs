using UnityEngine;
using SpheroUnityPlugin.Internal.Control;
using SpheroUnityPlugin.Internal.Macros;

namespace IdleAnimations
{
    /// <summary>
    /// Thin wrapper that plays, saves and aborts macros through one MacroControl.
    /// </summary>
    public class MacroPlayer : IMacroPlayer
    {
        private MacroControl _macroControl;

        public MacroPlayer(MacroControl macroControl)
        {
            _macroControl = macroControl;
        }

        /// <summary>
        /// Only the argument 0xff is ever passed, for both executing and saving, so the saved macro
        /// and the one played must match on that value.
        /// </summary>
        public void ExecuteMacro()
        {
            // Disable calibration for the playing of the macro, the robot should end up
            // kind of where it started on its own
            _macroControl.ExecuteMacro(0xff);
        }

        public void SaveMacro(Macro macro)
        {
            // The saved macro is flagged both as priority and as test mode.
            _macroControl.SaveMacro(macro, 0xff, MacroFlags.MACRO_FLAG_IS_PRIORITY | MacroFlags.MACRO_FLAG_IS_TEST_MODE);
        }

        public void AbortMacro()
        {
            // AbortMacro tolerates a null MacroControl; the other methods do not.
            if(_macroControl != null)
            {
                _macroControl.AbortMacro();
            }
        }
    }
}
