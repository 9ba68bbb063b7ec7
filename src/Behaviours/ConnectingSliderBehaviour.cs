/*
 * Fills a sprite over two timed phases to show connection progress. StartSlider records the start
 * time and listens for good firmware. Until that event, the fill rises from 0 toward
 * _initializingPoint over _timeToInitializingPoint seconds. Then the clock restarts and the fill
 * rises from that point to 1 over _timeAfterInitializing seconds. Both phases follow a square-root
 * curve, so they move fast at first and slow down.
 */
using FirmwareUpdating;
using System;
using UnityEngine;

namespace Behaviours
{
	public class ConnectingSliderBehaviour : MonoBehaviour
	{
		[SerializeField]
		private UISprite _sprite;

		[SerializeField]
		[Range(0f, 1f)]
		private float _initializingPoint = 0.3f;

		[SerializeField]
		private float _timeToInitializingPoint = 10f;

		[SerializeField]
		private float _timeAfterInitializing = 20f;

		private bool _started;

		private float _connectingProgress;

		private float _initializingProgress;

		private bool _initializing;

		private float _startTime;

		public IFirmwareUpdateMonitor FirmwareUpdateMonitor
		{
			private get;
			set;
		}

		public void StartSlider()
		{
			// Guards against a second subscription and start-time reset on repeated calls.
			if (!_started)
			{
				_started = true;
				FirmwareUpdateMonitor.FirmwareIsGood += HandleFirmwareIsGood;
				// Both the start and every read use Time.fixedTime, so elapsed time follows the
				// fixed-step clock.
				_startTime = Time.fixedTime;
			}
		}

		private void HandleFirmwareIsGood(object sender, FirmwareIsGoodEventArgs e)
		{
			SetToInitializing();
		}

		private void SetToInitializing()
		{
			_connectingProgress = 1f;
			_initializing = true;
			_startTime = Time.fixedTime;
		}

		private void Update()
		{
			// Before StartSlider, the sprite keeps whatever fill it already had.
			if (_started)
			{
				_sprite.fillAmount = GetProgress();
			}
		}

		private float GetProgress()
		{
			return _initializing ? GetInitializingProgress() : GetConnectingProgress();
		}

		private float GetConnectingProgress()
		{
			float scale = GetTimeScale(_timeToInitializingPoint);
			// With the defaults, 2.5 of 10 seconds gives a scale of 0.25, whose square root 0.5
			// yields a fill of 0.15.
			scale = (float)Math.Sqrt((double)scale);
			return scale * _initializingPoint;
		}

		private float GetInitializingProgress()
		{
			float scale = GetTimeScale(_timeAfterInitializing);
			scale = (float)Math.Sqrt((double)scale);
			// With the defaults, 5 of 20 seconds gives sqrt(0.25) = 0.5 of the remaining 0.7, so
			// the fill is 0.3 + 0.35 = 0.65.
			float remaining = scale * (1f - _initializingPoint);
			return _initializingPoint + remaining;
		}

		private float GetTimeScale(float limit)
		{
			float elapsed = Time.fixedTime - _startTime;
			// Clamping to 1 holds the fill at the end of a phase while waiting for the next.
			if (elapsed > limit)
			{
				return 1f;
			}
			float scale = elapsed / limit;
			return scale;
		}

		private void OnDestroy()
		{
			if (FirmwareUpdateMonitor != null && _started)
			{
				FirmwareUpdateMonitor.FirmwareIsGood -= HandleFirmwareIsGood;
			}
		}
	}
}
