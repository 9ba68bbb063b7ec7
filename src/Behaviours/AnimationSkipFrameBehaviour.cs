/*
 * Plays an AfterEffectAnimation up to frame _skipFrom. The first time a reported frame index
 * reaches or passes that frame, it jumps to _skipTo and plays on to the last frame.
 * _alreadySkipped makes the jump happen once, so later frame reports past _skipFrom, including
 * those from the continued playback, are ignored.
 */
using UnityEngine;

namespace Behaviours
{
    public class AnimationSkipFrameBehaviour: MonoBehaviour
    {
        [SerializeField]
        private AfterEffectAnimation _animation;

        [SerializeField]
        private int _skipFrom;

        [SerializeField]
        private int _skipTo;

        private bool _alreadySkipped;

        private void Awake()
        {
            _alreadySkipped = false;
            _animation.FrameReached += HandleFrameReached;
        }

        private void Start()
        {
            _animation.PlayToAndStop(_skipFrom);
        }

        private void HandleFrameReached(object sender, FrameEventArgs e)
        {
            if (!_alreadySkipped && e.FrameIndex >= _skipFrom)
            {
				Debug.Log("Skipping");
                _alreadySkipped = true;
                _animation.GoToAndPlay(_skipTo);
                _animation.GoToCurrentFrameForced();
                _animation.PlayToAndStop(_animation.lastFrame);
            }
        }

        private void OnDestroy()
        {
            if (_animation != null)
            {
                _animation.FrameReached -= HandleFrameReached;
            }
        }
    }
}
