/*
 * Anything that can be run through one parameterless Run call.
 */
namespace Presentations
{
    public interface IRunnable
    {
        void Run();
    }
}
