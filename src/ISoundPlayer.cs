using UnityEngine;

public interface ISoundPlayer
{
    /// <summary>
    /// Returns the AudioSource that plays the clip, so callers can stop it later.
    /// </summary>
    AudioSource PlaySound(AudioClip clip, float volume, float pitch);
    /// <summary>
    /// Plays on a new source; with loop true it runs until stopped.
    /// </summary>
    AudioSource PlaySoundNewSource(AudioClip clip, float volume, float pitch, bool loop = false);
    void StopSoundOnSource(AudioSource source);
    void StopAllSounds();
}
