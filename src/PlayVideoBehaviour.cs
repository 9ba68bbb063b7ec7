/*
 * Plays the bundled teaser movie full screen and raises VideoPlaybackComplete on the next resume
 * after Play. On handheld platforms the full-screen player pauses the app while the movie runs, so
 * that resume is treated as the end of playback.
 */
using UnityEngine;
using System;

public class PlayVideoBehaviour : MonoBehaviour
{
    private bool _videoHasPlayed = false;

    public event EventHandler<EventArgs> VideoPlaybackComplete;

    public void Play()
    {
        PlayVideo();
    }

    private void PlayVideo()
    {
        Handheld.PlayFullScreenMovie("OllieTeaser.mp4", new Color(0, 0, 0, 255), FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
        _videoHasPlayed = true;
    }

    void OnApplicationPause(bool paused) {
        if(!paused && _videoHasPlayed && VideoPlaybackComplete != null) {
            VideoPlaybackComplete(this, EventArgs.Empty);
            _videoHasPlayed = false;
        }
    }
}
