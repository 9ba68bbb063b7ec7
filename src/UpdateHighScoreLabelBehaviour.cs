/*
 * Clears its label in Start, then shows a "High Score!" banner when the trick controller reports a
 * chain in progress with a new high score.
 */
using System;
using UnityEngine;
using Score;

public class UpdateHighScoreLabelBehaviour : MonoBehaviour
{
	[SerializeField]
	private UILabel _label;
	[SerializeField]
	private TrickControlBehaviour _trickControl;
	
	private bool _highScoreOccured;
	
	#region Initialization
	void Awake()
	{
		if(_trickControl != null)
		{
			_trickControl.ChainInProgressWithNewHighScore += HandleChainInProgressWithNewHighScore;
		}
	}
	
	void OnDestroy()
	{
		if(_trickControl != null)
		{
			_trickControl.ChainInProgressWithNewHighScore -= HandleChainInProgressWithNewHighScore;
		}
	}
	
	void Start()
	{
		ResetLabel();
	}
	#endregion
	private void ResetLabel()
	{
		_label.text = string.Empty;
	}
	
	private void HandleChainInProgressWithNewHighScore (object sender, Score.ScoreEventArgs e)
	{
		_highScoreOccured = true;
		UpdateLabel();
	}
	
	private void UpdateLabel()
	{
		// The leading newline leaves an empty first line, so the label reads as blank, then
		// "High", then "Score!"; the event's scores are not shown.
		_label.text = Environment.NewLine + "High" + Environment.NewLine + "Score!";
	}
}
