/*
 * Accepts programs and constants through write-only setters, offers InitializeOval and Destroy
 * calls, and raises OvalInitialized.
 */
using SpheroUnityPlugin.Language;

namespace Oval
{
    public interface IOvalInitializer
    {
       string [] Programs { set; }
       OvalConstant[] Constants { set; }
       event OvalQueueEmptiedDelegate OvalInitialized;
       void InitializeOval();
       void Destroy();
    }
}
