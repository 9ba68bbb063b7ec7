/*
 * Fills a clipped panel upward in proportion to each trick's score relative to the high score.
 * Start reads the panel's clip height and sets the clip offset down by that full height. Each
 * trick then moves the offset between -height (empty) and 0 (full). The high score is kept up to
 * date from the trick controller's score events.
 */
using UnityEngine;
using Tricks;

public class MovePointsFillBehaviour : MonoBehaviour
{
	[SerializeField]
	private UIPanel _panel;
	[SerializeField]
	private TrickControlBehaviour _trickControl;
	
	private float _height;
	private int _highScore;
	[SerializeField]
	private int _defaultFirstHighscore = 50;
	
	#region Initialization
	void Awake()
	{
		if(_trickControl != null)
		{
			_trickControl.TrickOccured += HandleTrickOccured;
			_trickControl.ScoreUpdated += HandleScoreUpdated;
		}
	}
	
	void Start()
	{
		// The clip region's w component is its height, the full travel of the fill.
		_height = _panel.baseClipRegion.w;
		ResetClip();
	}
	#endregion
	
	#region Event Handlers
	void HandleScoreUpdated (object sender, Score.ScoreEventArgs e)
	{
		_highScore = e.HighScore;
	}
	#endregion
	
	void OnDestroy()
	{
		if(_trickControl != null)
		{
			_trickControl.TrickOccured -= HandleTrickOccured;
			_trickControl.ScoreUpdated -= HandleScoreUpdated;
		}
	}
	
	void HandleTrickOccured (object sender, TrickEventArgs e)
	{
		float score = e.CurrentScore;
		// Until a high score is known, the default first high score is used as the reference.
		int highScore = _highScore > 0 ? _highScore : _defaultFirstHighscore;
		// A default that is zero or negative would give a reference of zero or less, so the ratio
		// falls back to 0 and the fill stays empty.
		float ratio = highScore > 0 ? score / (float)highScore : 0f;
		ratio = ratio < 0 ? 0 : ratio;
		ratio = ratio > 1 ? 1 : ratio;
		
		// Height 200, reference 50 and a trick score of 25 give ratio 0.5 and position -200 + 100
		// = -100; scores above the reference clamp at 0, which is full.
		float newPosition = -_height + (_height * ratio);
		SetClipPosition(newPosition);
	}
	
	void SetClipPosition(float position)
	{
		Vector2 currentOffset = _panel.clipOffset;
		currentOffset.y = position;
		_panel.clipOffset = currentOffset;
		// Marks the panel dirty so the new clip offset is redrawn.
		_panel.SetDirty();
	}
	
	void ResetClip()
	{
		SetClipPosition(-_height);
	}
}
