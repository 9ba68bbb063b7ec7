/*
 * Loops a tween while the settings screen has never been seen, and switches it to its play-once
 * style when the pause button is clicked.
 */
using System;
using UnityEngine;

namespace Behaviours
{
    public class PlayTweenUntilPressedPauseBehaviour : MonoBehaviour
    {
        [SerializeField] private UITweener _tween;
        [SerializeField] private SendEventOnClickBehaviour _pauseButton;

        private SettingsController _settings;

        private void Awake()
        {
            _settings = LazySingletonBehaviour<SettingsController>.Instance;
            // Subscribing in Awake catches clicks even before Start, and OnDestroy detaches the
            // handler only if the button still exists.
            _pauseButton.Clicked += HandleClicked;
        }

        private void OnDestroy()
        {
            if (_pauseButton != null)
            {
                _pauseButton.Clicked -= HandleClicked;
            }
        }

        private void HandleClicked(object sender, EventArgs e)
        {
            // Only the style changes here; the tween is not stopped or restarted.
            _tween.style = UITweener.Style.Once;
        }

        private void Start()
        {
            // Loop the tween as long as the settings have never been seen
            if(!_settings.HasSeenSettings)
            {
                _tween.style = UITweener.Style.Loop;
                _tween.PlayForward();
            }
        }
    }
}
