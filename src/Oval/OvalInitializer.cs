using Settings;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Language;

namespace Oval
{
    /// <summary>
    /// Brings the robot's program stash in line with the game's programs. The robot reloads the
    /// stash only when its hash differs from the one given; when the game's own programs changed
    /// since the last time, the stored hash is reset so the robot reloads them.
    /// </summary>
    public class OvalInitializer : IOvalInitializer
    {
        private ISettings _settings;
        private IOvalControl _ovalControl;
        private string[] _programs = new string[0];

        public OvalInitializer(ISettings settings, IOvalControl ovalControl)
        {
            _settings = settings;
            _ovalControl = ovalControl;
            _ovalControl.OvalStashHashChanged += HandleOvalStashHashChanged;
        }

        public string[] Programs
        {
            set { _programs = value; }
        }

        public OvalConstant[] Constants { private get; set; }

        public event OvalQueueEmptiedDelegate OvalInitialized;

        public void InitializeOval()
        {
            var localHash = MD5Helper.Md5Sum(string.Join("\n", _programs));
            if (localHash != _settings.PreviousLocalOvalHash)
            {
                _settings.OvalHash = 0;
                _settings.PreviousLocalOvalHash = localHash;
            }
            _ovalControl.SynchronizeProgramsComplete -= HandleSynchronizeProgramsComplete;
            _ovalControl.SynchronizeProgramsComplete += HandleSynchronizeProgramsComplete;
            _ovalControl.SynchronizePrograms(_settings.OvalStashId, _settings.OvalHash, _programs);
        }

        /// <summary>
        /// Stops listening to the robot; an initialization still running then never reports.
        /// </summary>
        public void Destroy()
        {
            _ovalControl.OvalStashHashChanged -= HandleOvalStashHashChanged;
            _ovalControl.SynchronizeProgramsComplete -= HandleSynchronizeProgramsComplete;
        }

        /// <summary>
        /// The robot reports its new stash hash whenever it reloads, so the next connection can skip
        /// the reload.
        /// </summary>
        private void HandleOvalStashHashChanged(IRobot robot, uint newHash)
        {
            _settings.OvalHash = newHash;
        }

        private void HandleSynchronizeProgramsComplete(IRobot robot)
        {
            _ovalControl.SynchronizeProgramsComplete -= HandleSynchronizeProgramsComplete;
            if (OvalInitialized != null)
            {
                OvalInitialized(robot);
            }
        }
    }
}
