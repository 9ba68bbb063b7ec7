// Stand-in for the Unity engine: AudioClip, AudioSource (play state timed by Time.time) and AudioListener.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return (float)samples / frequency; } }

		/// Makes a clip: the host's way to give the scenes their sounds.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		/// Raised for each clip started by Play or PlayOneShot, so a host can show the sounds played.
		public static event Action<AudioSource, AudioClip> Played;

		bool _playing;
		float _startTime;
		float _oneShotEnd = float.NegativeInfinity;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		/// True from Play until the clip's length (at this pitch) has passed, or until Stop; always while looping.
		public bool isPlaying
		{
			get { return (_playing && (loop || Time.time - _startTime < Duration(clip))) || Time.time < _oneShotEnd; }
		}

		/// The play position in samples.
		public int timeSamples
		{
			get
			{
				if (!_playing || clip == null || clip.samples == 0)
					return 0;
				long s = (long)((Time.time - _startTime) * Math.Abs(pitch) * clip.frequency);
				return (int)(loop ? s % clip.samples : Math.Min(s, clip.samples - 1));
			}
		}

		public void Play()
		{
			if (clip == null)
				return;
			_playing = true;
			_startTime = Time.time;
			Played?.Invoke(this, clip);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
				return;
			_oneShotEnd = Math.Max(_oneShotEnd, Time.time + Duration(clip));
			Played?.Invoke(this, clip);
		}

		public void Stop()
		{
			_playing = false;
			_oneShotEnd = float.NegativeInfinity;
		}

		float Duration(AudioClip c) { return c == null ? 0f : c.length / Math.Abs(pitch); }
	}
}
