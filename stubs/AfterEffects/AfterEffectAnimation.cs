// Stand-in for the After Effects animation player: a frame clock over totalFrames, nothing drawn, raising start, frame and end events.
using System;
using UnityEngine;

public class AfterEffectAnimation : MonoBehaviour
{
	public int totalFrames;
	public float frameRate = 30f;
	public float timeScale = 1f;
	public AEWrapMode wrapMode = AEWrapMode.Once;
	public bool PlayOnStart = true;

	/// <summary>
	/// The frame the clock stands on; a jump is shown on the next Update while playing, or when forced.
	/// </summary>
	public int currentFrame;

	public event EventHandler<AnimationEventArgs> AnimationStarted;
	public event EventHandler<FrameEventArgs> FrameReached;
	public event EventHandler<AnimationEventArgs> AnimationEnded;

	private bool _playing;
	private int _stopAt = -1;
	private int _shownFrame = -1;
	private float _elapsedFrames;

	public bool PlayBackwards { get; set; }

	public int lastFrame
	{
		get { return Math.Max(totalFrames - 1, 0); }
	}

	void Start()
	{
		if (PlayOnStart)
			Play();
	}

	void Update()
	{
		if (!_playing)
			return;
		if (currentFrame != _shownFrame)
			GoToCurrentFrameForced();
		_elapsedFrames += Time.deltaTime * frameRate * timeScale;
		while (_playing && _elapsedFrames >= 1f)
		{
			_elapsedFrames -= 1f;
			Step();
		}
	}

	public void Play()
	{
		_stopAt = -1;
		StartPlaying();
	}

	public void Stop()
	{
		_playing = false;
	}

	public void GoToAndPlay(int frame)
	{
		currentFrame = frame;
		Play();
	}

	public void GoToAndStop(int frame)
	{
		Stop();
		currentFrame = frame;
	}

	/// <summary>
	/// Plays in the current direction and stops on the frame.
	/// </summary>
	public void PlayToAndStop(int frame)
	{
		if (frame == currentFrame)
		{
			Stop();
			return;
		}
		_stopAt = frame;
		StartPlaying();
	}

	public void GoToCurrentFrameForced()
	{
		_shownFrame = currentFrame;
		if (FrameReached != null)
			FrameReached(this, new FrameEventArgs(currentFrame));
	}

	private void StartPlaying()
	{
		if (_playing)
			return;
		_playing = true;
		_elapsedFrames = 0f;
		if (AnimationStarted != null)
			AnimationStarted(this, new AnimationEventArgs());
	}

	/// <summary>
	/// Moves one frame on, from the end round to the start, then stops on the target or, played once, at the end.
	/// </summary>
	private void Step()
	{
		int end = PlayBackwards ? 0 : lastFrame;
		currentFrame = currentFrame == end ? lastFrame - end : currentFrame + (PlayBackwards ? -1 : 1);
		GoToCurrentFrameForced();
		if (!_playing)
			return;
		if (currentFrame == end && wrapMode == AEWrapMode.Once)
		{
			_playing = false;
			if (AnimationEnded != null)
				AnimationEnded(this, new AnimationEventArgs());
		}
		else if (currentFrame == _stopAt)
		{
			_playing = false;
		}
	}
}
