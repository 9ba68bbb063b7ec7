using UnityEngine;
using System.Collections.Generic;
using Gestures;

/// <summary>
/// Encapsulates a sound that is coupled with a specific trick.
/// </summary>
[System.Serializable]
public class TrickGestureSound
{
	/// <summary>
	/// Type of sound the sound will be for
	/// </summary>
	[SerializeField]
	public SoundType SoundType;

	/// <summary>
	/// Soundbyte that should be associated with the trick
	/// </summary>
	[SerializeField]
	public AudioClip Sound;

	/// <summary>
	/// Should the sound be repeated
	/// </summary>
	[SerializeField]
	public bool Loop;

	/// <summary>
	/// Volume at which the sound should be played
	/// </summary>
	[SerializeField]
	public float Volume = 1.0f;

}

/// <summary>
/// Class that enumerates sounds to be played during core play.
/// </summary>
public class SwipeActionSounds: MonoBehaviour
{
	/// <summary>
	/// Behaviour receiving gestures for the different trick types
	/// </summary>
	[SerializeField]
	private GestureAreaBehaviour m_gestureAreaBehaviour;

	/// <summary>
	/// Sound to be played when the user presses down with two fingers to start a trick
	/// </summary>
	[SerializeField]
	private AudioClip m_touchesStartedSound;

	/// <summary>
	/// List of sounds to be played for a "SPIN" type of trick.
	/// These sounds will be played based on the velocity of the grind.
	/// </summary>
	[SerializeField]
	private List< AudioClip > m_spinSounds;

	/// <summary>
	/// List of tricks, and associated sounds.
	/// </summary>
	[SerializeField]
	private List< TrickGestureSound > m_gestureSounds;

	/// <summary>
	/// Sound that should be played when a "long spin" gesture is detected, after it "ollies."
	/// </summary>
	[SerializeField]
	private AudioClip m_longSpinStart;

	/// <summary>
	/// Sound that should play repeatedly during a long spin gesture
	/// </summary>
	[SerializeField]
	private AudioClip m_longSpinLoop;

	/// <summary>
	/// Sound that should played after a long spin gesturs has been completed
	/// </summary>
	[SerializeField]
	private AudioClip m_longSpinEnd;

	/// <summary>
	/// Sound that should be played when a "crazy trick" is detected
	/// </summary>
	[SerializeField]
	private AudioClip m_crazyOllieStart;

	/// <summary>
	/// Looping sound that is played while a crazy trick is being performed
	/// </summary>
	[SerializeField]
	private AudioClip m_crazyOllieLoop;

	/// <summary>
	/// Sound that is played when an end sound is detected
	/// </summary>
	[SerializeField]
	private AudioClip m_crazyOllieEnd;

	/// <summary>
	/// Reference to the current soundplayer object
	/// </summary>
	private SoundPlayer m_soundPlayer;

	/// <summary>
	/// Reference to the audio source currently playing a sound in a loop
	/// </summary>
	private AudioSource m_loopingSource;

	/// <summary>
	/// Reference to the audio source that is currently playing a sound based
	/// on the velocity of the "spin" gesture.
	/// </summary>
	private AudioSource m_spinSource;

	/// <summary>
	/// Flag to indicate velocity has been calculated for the current trick.
	/// </summary>
	private bool VelocityCalculated = false;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
		//Get the current soundplayer object
		m_soundPlayer = SoundPlayer.Instance;

		//Connect to the gesture events coming from the gesturearea behaviour
		if(m_gestureAreaBehaviour != null)
		{
			// These four subscriptions must match the four removals in OnDestroy, or the gesture
			// area will keep this destroyed object alive.
			m_gestureAreaBehaviour.GestureBehaviourStarted += HandleGestureBehaviourStarted;
			m_gestureAreaBehaviour.GestureBehaviourEnded += HandleGestureBehaviourEnded;
			m_gestureAreaBehaviour.GestureAreaTouchesStarted += HandleGestureAreaTouchesStarted;
			m_gestureAreaBehaviour.VelocityRatioCalculated += HandleVelocityRatioCalculated;
		}
	}

	/// <summary>
	/// This velocity sound replaces the spin loop, and the flag stops the gesture end from also
	/// playing the long spin end sound.
	/// </summary>
	void HandleVelocityRatioCalculated (object sender, Gestures.SpinGestureEventArgs e)
	{
		//Set the flag indicating velocity has been calculated
		VelocityCalculated = true;

		//Stop the "spin looping" sound from playing
		StopSpinSound();

		// StopSpinSound has already cleared the field, so this branch runs only if that call
		// changed.
		if(m_spinSource != null)
		{
			//Stop the current spin source from playing sounds
			m_spinSource.Stop();

			//Destroy the spin source
			GameObject.Destroy(m_spinSource);
		}

		//If there are sounds to be played
		if(m_spinSounds != null && m_spinSounds.Count > 0)
		{
			//Break the "velocityration" range (1.0 - 0.0) into a number of buckets.
			float bucketsize = 1.0f / m_spinSounds.Count;
			// Example: with 4 clips the bucket is 0.25, so a ratio of 0.6 gives 2.4, then 2.55
			// after the nudge, which plays index 2.
			float sounddata = e.VelocityRatio / bucketsize;
			// The 0.15 nudge moves a value sitting just under a bucket edge up to the next clip.
			sounddata += 0.15f;
			// The cast truncates toward zero, so a ratio below 0 can give a negative index, which
			// this code does not guard.
			int roundeddata = (int)sounddata;

			//Make sure the extra nudge didn't cause us to miss a sound.
			if(roundeddata > m_spinSounds.Count - 1)
			{
				// A ratio of 1.0 would otherwise give index Count, which is past the end of the
				// list.
				roundeddata = m_spinSounds.Count - 1;
			}
			//Play a sound based on the velocity that we've re-calculated
			m_spinSource = m_soundPlayer.PlaySoundNewSource(m_spinSounds[roundeddata], 1.0f, 1.0f);
		}

	}

	/// <summary>
	/// This goes through the shared one-shot source, so it cannot be stopped on its own.
	/// </summary>
	void HandleGestureAreaTouchesStarted (object sender, System.EventArgs e)
	{
		//If there is a sound to be played when the user initiates a trick
		if(m_touchesStartedSound != null)
		{
			// This plays at full volume and pitch, and the shared source keeps pitch 1 for
			// whatever plays next.
			m_soundPlayer.PlaySound(m_touchesStartedSound, 1.0f, 1.0f);
		}
	}

	/// <summary>
	/// Unwires the gesture events when destroyed
	/// </summary>
	void OnDestroy()
	{
		//Un-wire everything
		if(m_gestureAreaBehaviour != null)
		{
			m_gestureAreaBehaviour.GestureBehaviourStarted -= HandleGestureBehaviourStarted;
			m_gestureAreaBehaviour.GestureBehaviourEnded -= HandleGestureBehaviourEnded;
			m_gestureAreaBehaviour.GestureAreaTouchesStarted -= HandleGestureAreaTouchesStarted;
			m_gestureAreaBehaviour.VelocityRatioCalculated -= HandleVelocityRatioCalculated;
		}
	}

	/// <summary>
	/// Handles a gesture behaviour ending
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">Event arguments.</param>
	void HandleGestureBehaviourEnded (object sender, GestureBehaviourEventArgs e)
	{
		//Stop any looping sounds that are running
		StopLoopingSound();

		//If the trick is a spin type, and velocity has not been calculated
		//Stop playing the "loop" sound b/c the final sound will replace it.
		if(e.GestureRunnableBehaviour.SoundType == SoundType.Spin && VelocityCalculated == false)
		{
			//Stop the "spin looping" sound from playing
			StopSpinSound();

			//Play the "spin end" sound
			m_soundPlayer.PlaySound(m_longSpinEnd, 1.0f, 1.0f);
		}

		//for crazy ollies, make sure the crazy ollie end sound is played.
		if(e.GestureRunnableBehaviour.SoundType == SoundType.Crazy)
		{
			//Stop the "spin looping" sound from playing
			StopSpinSound();

			//Play the "crazy ollie end" sound
			m_soundPlayer.PlaySound(m_crazyOllieEnd, 1.0f, 1.0f);
		}

		//Clear the velocity ratio flag
		VelocityCalculated = false;
	}

	/// <summary>
	/// Handles a new gesture being started
	/// </summary>
	void HandleGestureBehaviourStarted(object sender, GestureBehaviourEventArgs e)
	{
		//If a "long spin" gesture is about to start, clear all sounds
		//to allow space for the crazy sounds.
		StopLoopingSound();
		// Both loop sources are cleared first, so a new trick never overlaps the loop from the
		// last one.
		StopSpinSound();

		//If a spin is about to happen
		if(e.GestureRunnableBehaviour.SoundType == SoundType.Spin)
		{
			//Play the "starting spin sound"
			m_soundPlayer.PlaySound(m_longSpinStart, 1.0f, 1.0f);

			//the loop sound must be played on a source so that it can
			//be stopped when we encounter the next sound.
			m_spinSource = m_soundPlayer.PlaySoundNewSource(m_longSpinLoop, 1.0f, 1.0f);
			// PlaySoundNewSource can return null when no listener exists, and this line does not
			// check for it.
			m_spinSource.loop = true;

		}

		//Otherwise, if a crazy ollie is going to happen
		else if(e.GestureRunnableBehaviour.SoundType == SoundType.Crazy)
		{
			//Play the "starting crazy ollie sound"
			m_soundPlayer.PlaySound(m_crazyOllieStart, 1.0f, 1.0f);

			//the loop sound must be played on a source so that it can
			//be stopped when we encounter the next sound.
			m_spinSource = m_soundPlayer.PlaySoundNewSource(m_crazyOllieLoop, 1.0f, 1.0f);
			// The crazy loop reuses the spin source field, so StopSpinSound also ends this loop.
			m_spinSource.loop = true;
		}
		else
		{
			//Look for a sound to be played
			foreach(TrickGestureSound data in m_gestureSounds)
			{
				//If there is a sound matching the current trick being performed
				//that also has a soundplayer
				if(data.SoundType == e.GestureRunnableBehaviour.SoundType &&
					m_soundPlayer != null && data.Sound != null)
				{
					//If the sound does not need to be looped
					if(data.Loop == false)
					{
						//Play the sound
						m_soundPlayer.PlaySound(data.Sound, 1.0f, 1.0f);
					}
					//If the sound needs to be looped
					else
					{
						//Play the sound in a loop
						//This must be done using an AudioSource.
						m_loopingSource = m_soundPlayer.PlaySoundNewSource(data.Sound, data.Volume, 1.0f);

						// Every matching looped entry overwrites this field, so only the last
						// source assigned here can be stopped later.
						m_loopingSource.loop = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Stops the looping sound from playing (if it is playing)
	/// </summary>
	private void StopLoopingSound()
	{
		//If there is a sound playing in a loop, stop and destroy it.
		if(m_loopingSource != null)
		{
			m_loopingSource.Stop();
			// Destroying the component stops the field from pointing at a source that builds up on
			// the listener object.
			GameObject.Destroy(m_loopingSource);
			// Setting the field to null makes a second call do nothing.
			m_loopingSource = null;
		}
	}

	/// <summary>
	/// Stops the spin sound from playing.
	/// </summary>
	private void StopSpinSound()
	{
		//If there is a sound playing in a loop, stop and destroy it.
		if(m_spinSource != null)
		{
			m_spinSource.Stop();
			GameObject.Destroy(m_spinSource);
			// Setting this to null keeps a later handler from stopping a destroyed component.
			m_spinSource = null;
		}
	}
}
