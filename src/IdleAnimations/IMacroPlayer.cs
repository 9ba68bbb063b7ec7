/*
 * Saves, executes and aborts a macro through three separate calls.
 */
using SpheroUnityPlugin.Internal.Macros;
namespace IdleAnimations
{
    public interface IMacroPlayer
    {
        void ExecuteMacro();
        void SaveMacro(Macro macro);
        void AbortMacro();
    }
}
