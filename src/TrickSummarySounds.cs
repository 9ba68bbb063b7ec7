using UnityEngine;
using System.Collections.Generic;

using Tricks;

/// <summary>
/// Class that provides the ability to be able to play sounds based on the 
/// amount of pitch, yaw, and roll that a user performed during a trick.
/// </summary>
public class TrickSummarySounds: MonoBehaviour
{
	/// <summary>
	/// Reference to the TrickControlBehaviour that dispatched tricks
	/// </summary>
	[SerializeField]
	private TrickControlBehaviour _trickControl;

	/// <summary>
	/// The value to divide the pitch by to get the sound bucket
	/// </summary>
	[SerializeField]
	private int _pitchBucketSize = 720;

	/// <summary>
	/// The value to divide the roll by to get the sound bucket
	/// </summary>
	[SerializeField]
	private int _rollBucketSize = 720;

	/// <summary>
	/// The value to divide the yaw by to get the sound bucket
	/// </summary>
	[SerializeField]
	private int _yawBucketSize = 720;

	/// <summary>
	/// List of sounds to be played based on the orbs-flipped during a pitch
	/// </summary>
	[SerializeField]
	private List<AudioClip> _pitchSounds;

	/// <summary>
	/// List of sounds to be played based on the orbs-flipped during a roll
	/// </summary>
	[SerializeField]
	private List<AudioClip> _rollSounds;

	/// <summary>
	/// List of sounds to be played based on the orbs-flipped during a yaw
	/// </summary>
	[SerializeField]
	private List<AudioClip> _yawSounds;

	/// <summary>
	/// Reference to the sound player object
	/// </summary>
	private SoundPlayer m_soundPlayer;

	/// <summary>
	/// Initialize the object
	/// </summary>
	private void Awake()
	{
		//Get a reference to the soundplayer
		m_soundPlayer = SoundPlayer.Instance;
	}

	/// <summary>
	/// Initialize the object and wire up events
	/// </summary>
	private void Start()
	{
		//Connect to the trick event on the provided control
		if(_trickControl != null)
		{
			// The subscription happens in Start, so tricks fired before Start are not heard.
			_trickControl.TrickOccured += HandleTrickOccured;
		}
	}

	/// <summary>
	/// Handles a trick occuring
	/// </summary>
	/// <param name="sender">Object that dispatched the event.</param>
	/// <param name="e">Event arguments.</param>
	private void HandleTrickOccured (object sender, TrickEventArgs e)
	{
		//Reference the trick
		Trick currentTrick = e.Trick;

		//If there is any amount of "pitch" 
		if(System.Math.Abs(currentTrick.Pitch) > 0.0f && _pitchSounds.Count > 0)
		{
			//Convert the trick into "buckets"
			int data = (int)System.Math.Abs(currentTrick.Pitch / _pitchBucketSize);

			//Make sure it doesn't go over the "max size" of the list
			if(data > _pitchSounds.Count - 1)
			{
				// Example: a pitch of 1800 with a bucket of 720 gives 2, which is capped to the
				// last index if the list is shorter.
				data = _pitchSounds.Count - 1;
			}

			//Send it to the soundplayer
			m_soundPlayer.PlaySound(_pitchSounds[data], 1.0f, 1.0f);
		}

		//If there is any amount of roll
		if(System.Math.Abs(currentTrick.Roll) > 0.0f && _rollSounds.Count > 0)
		{
			//Convert the trick into "buckets"
			int data = (int)System.Math.Abs(currentTrick.Roll / _rollBucketSize);

			//Make sure it doesn't go over the "max size" of the list
			if(data > _rollSounds.Count - 1)
			{
				// The roll sound is chosen the same way as pitch, capped at the last clip.
				data = _rollSounds.Count - 1;
			}

			//Send it to the soundplayer
			m_soundPlayer.PlaySound(_rollSounds[data], 1.0f, 1.0f);
		}

		//If there is any amount of yaw
		if(System.Math.Abs(currentTrick.Yaw) > 0.0f && _yawSounds.Count > 0)
		{
			//Convert the trick into "buckets"
			int data = (int)System.Math.Abs(currentTrick.Yaw / _yawBucketSize);

			//Make sure it doesn't go over the "max size" of the list
			if(data > _yawSounds.Count - 1)
			{
				// A bucket size of 0 makes the division infinite or NaN, and the int cast then
				// gives an undefined index.
				data = _yawSounds.Count - 1;
			}

			//Send it to the soundplayer
			m_soundPlayer.PlaySound(_yawSounds[data], 1.0f, 1.0f);
		}
	}

	/// <summary>
	/// Clean up the object and unwire events
	/// </summary>
	private void OnDestroy()
	{
		//Clean up the object
		if(_trickControl != null)
		{
			_trickControl.TrickOccured -= HandleTrickOccured;
		}
	}
}
