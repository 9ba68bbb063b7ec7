/*
 * Plays clips and returns the AudioSource used, with volume and pitch defaulting to 1; sounds stop
 * either per source or all at once.
 */
using UnityEngine;

public interface ISoundPlayer
{
    AudioSource PlaySound(AudioClip clip, float volume = 1f, float pitch = 1f);
    AudioSource PlaySoundNewSource(AudioClip clip, float volume = 1f, float pitch = 1f, bool loop = false);
    void StopSoundOnSource(AudioSource source);
    void StopAllSounds();
}
