/*
 * Drives the robot's idle animations in a scene. Awake parses each animation's Macro and hooks up
 * the timer and the connection. The first connection initialization builds an IdleMonitor over the
 * drag touches and an IdleAnimationController that shares this timer and animation list. The timer
 * finishing switches tricks off. Any async message from the robot re-enables tricks after a delay
 * and raises IdleAnimationEnded, and a macro emit also restarts the timer with the shorter
 * follow-up duration.
 */
using UnityEngine;
using System.Collections;
using Connection;
using IdleAnimations;
using IdleAnimations.Behaviours;
using System.Collections.Generic;
using SpheroUnityPlugin.AsyncMessages;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Types;
using SpheroUnityPlugin.Internal.Macros;
using System;

namespace IdleAnimations.Behaviours
{
	public class IdleAnimationControlBehaviour : MonoBehaviour
	{
		[SerializeField]
		private ConnectionControlBehaviour _connectionControl = null;

		[SerializeField]
		private TrickControlBehaviour _trickControl = null;

		[SerializeField]
		private List<IdleAnimation> _idleAnimations = null;

		[SerializeField]
		private List<DragTouchBehaviour> _dragTouches = null;

        [SerializeField]
        private TimerBehaviour _timer = null;

        [SerializeField]
        private float _initialIdleTimeDuration = 30f;

        /// <summary>
        /// Seconds used when the timer is restarted after a macro emit message, so with the
        /// defaults of 30 and 15 later animations follow sooner than the first.
        /// </summary>
        [SerializeField]
        private float _subsequentIdelTimeDuration = 15f;

        public event EventHandler<EventArgs> IdleAnimationEnded;

		private IIdleReporter _idleReporter = null;
		private IMacroPlayer _macroPlayer = null;
		private IdleAnimationController _controller = null;
		private ISoundPlayer _soundPlayer = null;
		private IRobot _ollie = null;
        private global::SettingsController _settingsControl = null;
        /// <summary>
        /// Guards HandleInitialized so that the macro player, monitor and controller are built only
        /// once, even if initialization is reported again.
        /// </summary>
        private bool _initialized = false;

        private DeviceOrientationBehaviour _deviceOrientation = null;

		void Awake()
		{
            _deviceOrientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
            _connectionControl.Initialized += HandleInitialized;
            _settingsControl = LazySingletonBehaviour<global::SettingsController>.Instance;
			_soundPlayer = LazySingletonBehaviour<SoundPlayer>.Instance;

			// A robot connected at Awake is subscribed here; otherwise the first initialized one is,
			// in HandleInitialized.
			if (RobotProvider.Instance.ConnectedRobots.Count > 0)
			{
				_ollie = RobotProvider.Instance.ConnectedRobots[0];
				_ollie.ReceivedAsyncMessage += Ollie_ReceivedAsyncMessage;
			}

            for (int i = 0; i < _idleAnimations.Count; ++i)
            {
                IdleAnimation animation = _idleAnimations[i];
                // The macro is parsed from the raw bytes of the text asset. The element is then
                // written back so the list itself holds the animation with Macro set, which the
                // controller later plays.
                animation.Macro = new Macro(animation.MacroTextAsset.bytes);
                _idleAnimations[i] = animation;
            }

            _timer.Finished += HandleFinished;
		}

        private void HandleFinished(object sender, EventArgs e)
        {
            _trickControl.AreTricksEnabled = false;
        }

		private void Ollie_ReceivedAsyncMessage(IRobot robot, AsyncMessage message)
        {
            // Every async message re-enables tricks and raises IdleAnimationEnded, but only a
            // macro emit message restarts the idle timer.
            if (message is MacroEmitMessage)
            {
                StartSubsequentIdleLoop();
            }

            StartCoroutine(ReEnableTricksAfterDelay());

            SendAnimationEnded();
        }

        private void SendAnimationEnded()
        {
            if (IdleAnimationEnded != null)
            {
                IdleAnimationEnded(this, EventArgs.Empty);
            }
        }

        private IEnumerator ReEnableTricksAfterDelay()
        {
            yield return new WaitForSeconds(1f);

            if (ShouldReEnableTricks())
            {
                _trickControl.AreTricksEnabled = true;
            }
        }

        private bool ShouldReEnableTricks()
        {
            // Tricks come back only in a known non-portrait orientation such as landscape;
            // Portrait or Unknown leaves them off.
            return  _deviceOrientation.LastGoodOrientation != DeviceOrientation.Portrait &&
                    _deviceOrientation.LastGoodOrientation != DeviceOrientation.Unknown;
        }

		private void StartSubsequentIdleLoop()
		{
            _timer.ResetTimer();
            // ResetTimer always runs, but the restart is skipped once the controller has flagged
            // an abort after touch input ended idleness.
            if (_controller.ShouldAbort == false)
            {
                _timer.StartTimer(_subsequentIdelTimeDuration);	
            }
		}

        private void HandleInitialized (object sender, Connection.ConnectionInitializedEventArgs e)
		{
            if (_initialized == false)
            {
                _macroPlayer = new MacroPlayer(e.MacroControl);

                List<IDragTouchReporter> inputReporters = new List<IDragTouchReporter>();
                foreach (DragTouchBehaviour input in _dragTouches)
                {
                    inputReporters.Add(input);
                }
                _idleReporter = new IdleMonitor(inputReporters);

                _controller = new IdleAnimationController(_timer, _macroPlayer, _soundPlayer, _idleAnimations, _idleReporter, _settingsControl, _initialIdleTimeDuration);
                _controller.ShouldEnableStabilization = true;
                _initialized = true;
            }
            // A robot is taken from the event only if Awake found none, so the handler is attached
            // to at most one robot.
            if (_ollie == null && e.Ollie != null)
            {
                _ollie = e.Ollie;
                _ollie.ReceivedAsyncMessage += Ollie_ReceivedAsyncMessage;
            }
		}

        private void OnDestroy()
        {
            // This is the same list the controller was given, so clearing it also empties the
            // controller's animations.
            _idleAnimations.Clear();
            if (_connectionControl != null)
            {
                _connectionControl.Initialized -= HandleInitialized;
            }
            if (_ollie != null)
            {
                _ollie.ReceivedAsyncMessage -= Ollie_ReceivedAsyncMessage;
            }
            if (_idleReporter != null)
            {
                _idleReporter.Destroy();
            }
            if (_controller != null)
            {
                _controller.Destroy();
            }
        }
	}
}
