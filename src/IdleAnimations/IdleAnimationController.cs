/*
 * Decides when idle animations play. Construction starts the shared timer. When the timer
 * finishes, the next animation in round-robin order is saved to the macro player, executed and
 * paired with its sound, unless tutorials, the settings view or a firmware update are active.
 * Touch input reported by the idle reporter ends the animation and resets the timer, and becoming
 * idle again or leaving settings restarts the countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Internal.Macros;
using SpheroUnityPlugin.DriveControls;
using Settings;

namespace IdleAnimations
{
	public class IdleAnimationController
	{
		private IMacroPlayer _macroPlayer = null;
		private IIdleReporter _idleReporter = null;
		private ISoundPlayer _soundPlayer = null;
        private ISettings _settings = null;
        private StagePresentation.ITimer _idleTimer = null;
		private List<IdleAnimation> _idleAnimations = null;
        private float _timerDuration = default(float);
        private int _currentAnimationIndex = default(int);
        private AudioSource _source = null;

		public IdleAnimationController(StagePresentation.ITimer idleTimer, IMacroPlayer macroPlayer, ISoundPlayer soundPlayer, List<IdleAnimation> idleAnimations, IIdleReporter inputReporter, ISettings settings, float idleTimerDuration = 30f)
		{
            _timerDuration = idleTimerDuration;
            _settings = settings;
            _settings.UserExitedSettings += HandleIdleStarted;
			_macroPlayer = macroPlayer;
			_idleAnimations = idleAnimations;
			_idleReporter = inputReporter;
			_soundPlayer = soundPlayer;
			_idleTimer = idleTimer;
			_idleReporter.IdleEnded += HandleIdleEnded;
			_idleReporter.IdleStarted += HandleIdleStarted;
			_idleTimer.Finished += HandleFinished;

            _idleTimer.StartTimer(_timerDuration);
		}

        public IdleAnimation ActiveAnimation { get; private set; }

        public bool ShouldAbort { get; private set; }

        public bool ShouldEnableStabilization { get; set; }

		public void Destroy()
		{
            ShouldAbort = false;
			_idleReporter.IdleEnded -= HandleIdleEnded;
			_idleReporter.IdleStarted -= HandleIdleStarted;
			_idleTimer.Finished -= HandleFinished;
            _settings.UserExitedSettings -= HandleIdleStarted;
		}

		private void HandleFinished (object sender, System.EventArgs e)
		{
			StartIdleAnimation();
		}

		private void HandleIdleStarted(object sender, System.EventArgs e)
		{
            // Clearing ShouldAbort here lets the owning behaviour restart the timer again after a
            // macro emit.
            ShouldAbort = false;
			_idleTimer.StartTimer(_timerDuration);
		}

		private void HandleIdleEnded(object sender, System.EventArgs e)
		{
            // ShouldAbort stays true until the next idle start, which keeps the owner from
            // restarting the timer in the meantime.
            ShouldAbort = true;
            EndIdleAnimation();
		}

		public void StartIdleAnimation()
		{
            if (ShouldPlayIdleAnimations())
            {
                // Wraps the index: with three animations it plays 0, 1 and 2, then 3 exceeds Count
                // - 1 = 2 and resets to 0. With an empty list, index 0 is out of range and the
                // lookup throws.
                if (_currentAnimationIndex > _idleAnimations.Count - 1)
                {
                    _currentAnimationIndex = 0;
                }
                ActiveAnimation = _idleAnimations[_currentAnimationIndex];
                ++_currentAnimationIndex;
                _macroPlayer.SaveMacro(ActiveAnimation.Macro);
                _macroPlayer.ExecuteMacro();
                // The returned source is kept so EndIdleAnimation can stop the sound early.
                _source = _soundPlayer.PlaySoundNewSource(ActiveAnimation.Clip);
            }
		}

        private bool ShouldPlayIdleAnimations()
        {
            return _settings.ShouldPlayTutorials == false &&
                   _settings.IsViewingSettings == false &&
                   _settings.IsUpdatingFirmware == false;
        }

        public void EndIdleAnimation()
        {
            if (_source != null)
            {
                _source.Stop();
                _source = null;
            }
            ReEnableStabilization();
            _macroPlayer.AbortMacro();
            _idleTimer.ResetTimer();  
        }

        private void ReEnableStabilization()
        {
            // Only the first connected robot is changed; with no robot connected or the flag off,
            // nothing happens.
            if (ShouldEnableStabilization && RobotProvider.Instance.ConnectedRobots.Count > 0)
            {
                RobotProvider.Instance.ConnectedRobots[0].DriveControl.Stabilization = true;
            }
        }
	}
}
