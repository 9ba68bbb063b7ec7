using UnityEngine;

/// <summary>
/// Used for playing AudioClips on demand.
/// </summary>
public class SoundPlayer : LazySingletonBehaviour<SoundPlayer>, ISoundPlayer
{
	/// <summary>
	/// Master volume that all sounds will be modified by.
	/// </summary>
	public float MasterVolume { get; set; }
	
	/// <summary>
	/// Settings controller used to set sound preferences
	/// </summary>
	private SettingsController SettingsControl { get { return SettingsController.Instance; } }
	
	/// <summary>
	/// Listener used in playing sounds
	/// </summary>
	private AudioListener m_audioListener;
	private AudioListener AudioListener
	{
		get
		{
			// If there is no listener move on to finding the camera.
			if (m_audioListener == null)
			{
				// FindObjectOfType returns the first active listener it meets, so with several
				// listeners in a scene which one is used is not fixed.
				m_audioListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
			}
			
			// If there is not audio listener specified try to find one on the
			// camera, else add one
			if (m_audioListener == null) 
			{
				// Camera.main finds only a camera tagged MainCamera, so any other camera is tried
				// next.
				Camera audioCam = Camera.main;
				if (audioCam == null)
				{
					// If no camera exists either, the property returns null and every play call
					// hands back a null source.
					audioCam = FindObjectOfType(typeof(Camera)) as Camera;
				}

				// Add the audio listener if one was found
				if (audioCam != null)
				{
					// If a cam was found, add an audio listener to it
					m_audioListener = audioCam.gameObject.AddComponent<AudioListener>();
				}
			}
			
			// Return what ever was found
			return m_audioListener;
			
		}
	
		set
		{
			m_audioListener = value;
		}
	}
	
	/// <summary>
	/// Singleton constructor
	/// </summary>
	private SoundPlayer()
	{
		// A master volume of 1 leaves each requested volume unchanged until a caller alters it.
		MasterVolume = 1.0f;
	}

	#region ISoundPlayer Members
	
	/// <summary>
	/// Play the specified sound.  This method will dynamically add the necessary 
	/// AudioSource to the specified GameObject.
	/// </summary>
	/// <param name="clip">Clip that will be played.</param>
	/// <param name="volume">Volume that the clip will be played at.</param>
	/// <param name="pitch">Pitch the clip will be played at.</param>
	/// <returns>AudioSource that the clip is being played on.</returns>
	public AudioSource PlaySound(AudioClip clip, float volume = 1f, float pitch = 1f) 
	{
		//Get or add a source to the GameObject
		AudioSource source = GetAudioSource(volume, pitch);
		
		//If we have a source
		if ( source != null && SettingsControl.HasSound )
		{
			//Play the file
			source.PlayOneShot(clip, GetVolume(volume));	
		}

		//Return the AudioSource that was created
		return source;
	}
	
	/// <summary>
	/// Play the specified sound on a newly constructed source.  This method will dynamically add the necessary 
	/// AudioSource to the specified GameObject.
	/// </summary>
	/// <param name="clip">Clip that will be played.</param>
	/// <param name="volume">Volume that the clip will be played at.</param>
	/// <param name="pitch">Pitch the clip will be played at.</param>
	/// <returns>AudioSource that the clip is being played on.</returns>
	public AudioSource PlaySoundNewSource(AudioClip clip, float volume = 1f, float pitch = 1f, bool loop = false) 
	{
		//Get or add a source to the GameObject
		AudioSource source = null;
		
		//Confirm we have something to attach a new AudioSource to, and that it
		//is active in the scene
		if (AudioListener != null && AudioListener.enabled && NGUITools.GetActive(AudioListener.gameObject))
		{
			// A separate AudioSource per call lets a looping or monitored clip be stopped or
			// destroyed without cutting off the one-shot sounds on the shared source.
			source = AudioListener.gameObject.AddComponent<AudioSource>();
			// Pitch is set even when sound is turned off, so the caller still gets a usable source
			// back, just silent.
			source.pitch = pitch;
		}
		
		//If we have a source
		if ( source != null && SettingsControl.HasSound )
		{
			//Set source's clip so that we can monitor it.
			source.clip = clip;
			// Only here does the source volume carry the master scaling, because Play uses the
			// source volume rather than a one-shot scale.
			source.volume = GetVolume(volume);
			
			if(loop)
			{
				// Looping is only switched on, never off, so a fresh source keeps Unity's default
				// of not looping.
				source.loop = true;
			}
			
			//Play the file
			source.Play();	
		}

		//Return the AudioSource that was created
		return source;
	}

	/// <summary>
	/// Stop all sounds from the specified audio source
	/// </summary>
	public void StopSoundOnSource(AudioSource source)
	{
		// Checking isPlaying means a source that has already finished is left untouched.
		if ( source != null && source.isPlaying )
		{
			source.Stop();
		}
	}

	/// <summary>
	/// Stop all sounds, this only works for sources that are loaded in memory when
	/// the method is called, is does not account for sources loaded after it is called.
	/// </summary>
	public void StopAllSounds()
	{
		//Get a list of all sources in the scene
		AudioSource[] sources = FindObjectsOfType<AudioSource>();

		//Stop all sources
		foreach ( AudioSource audioSource in sources )
		{
			// Sources created after this array was gathered are not stopped.
			audioSource.Stop();
		}
	}
	
	/// <summary>
	/// Get an AudioSource from the AudioListener of the scene..
	/// </summary>
	/// <param name="volume">Volume that the clip will be played at.</param>
	/// <param name="pitch">Pitch the clip will be played at.</param>
	/// <returns>Determined AudioSource.</returns>
	public AudioSource GetAudioSource(float volume, float pitch)
	{
		/**********
		 * Yep, this is an odd method.  The reason is that we use dynamic audio sources because
		 * sometimes the game objects that we would normally attach AudioSources to do not exist
		 * in the scene when a play is called and the sound is missed.  So this method is used to 
		 * get an existing AudioSource or add one to the AudioListener for the main camera.
		 **********/
		
		//Get or add a source to the GameObject
		AudioSource source = null;
		
		//Confirm we have something to attach a new AudioSource to, and that it
		//is active in the scene
		if (AudioListener != null && AudioListener.enabled && NGUITools.GetActive(AudioListener.gameObject))
		{
			//Look for an AudioSource
			source = AudioListener.GetComponent<AudioSource>();
			
			//If there is no AudioSource attach one
			if ( source == null )
			{
				// Every later PlaySound call reuses this one source, so its pitch is the one most
				// recently asked for.
				source = AudioListener.gameObject.AddComponent<AudioSource>();
			}
			
			source.pitch = pitch;
		}

		return source;
	}

	#endregion
	
	#region Class Methods
	
	/// <summary>
	/// Modify the passed volume by the master and ensure it is not below a value of 0.
	/// </summary>
	/// <param name="volume">Volume that the clip will be played at.</param>
	/// <returns>Determined volume.</returns>
	private float GetVolume(float volume)
	{
		//Correct the volume by the master
		volume = volume * MasterVolume;
		
		//ensure we are not playing silent files
		volume = (volume > 0 ? volume : 0);
		
		// For example, volume 0.8 with master 0.5 gives 0.4, and a negative product is clamped to
		// 0.
		return volume;
	}
	
	#endregion
	
	#region Audio Source Management
	
	/// <summary>
	/// Fade the specified source over the specified time, towards the passed target volume.
	/// </summary>
	public void Fade(AudioSource source, float duration, float targetVolume, bool destroyOnFinish = false)
	{
		// The fade runs on this singleton, so destroying the caller does not stop it.
		StartCoroutine(FadeRoutine(source, duration, targetVolume, destroyOnFinish));
	}
	
	/// <summary>
	/// Coroutine for fading an AudioSource in and out.  If the AudioSourece is destroyed during
	/// the fade this routine will end.
	/// </summary>
	private System.Collections.IEnumerator FadeRoutine(AudioSource source, float duration, float targetVolume, bool destroyOnFinish)
	{		
		//Files added for volume over time
		float start = source.volume;
		
		//Determine how much to increment / sec while fading in.
		float i = 0.0f;
		// A duration of zero makes the step infinite, so the first frame jumps straight to the
		// target volume.
		float step = 1.0f / duration;
		
		//While not done fading
		while ( i < 1.0f )
		{
			//Calculate how much to change during the current frame using the frame 
			//time for fade in time determination, this way as frame rates increase the 
			//fade time is still honored
			float increment = step * Time.deltaTime;
			// i can pass 1, and Mathf.Lerp clamps it, so the last frame lands exactly on the
			// target volume.
			i += increment;
			
			//If the source has not been deleted
			if ( source != null )
			{
				//Fade the current source towards the target volume
				source.volume = Mathf.Lerp(start, targetVolume, i);
			}
			
			//Wait for the next frame
			yield return null;
		}
		
		// Destroy is called even if the source was already destroyed during the fade.
		if(destroyOnFinish == true)
		{
			//Destroy the source
			Destroy (source);
		}
	}
	
	#endregion
}
