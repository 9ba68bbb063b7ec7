/*
 * On each trick from the controller, writes the trick's name into every summary text label and
 * "+score" into every point label. Start subscribes to the controller and OnDestroy unsubscribes.
 */
using UnityEngine;

/// <summary>
/// Updates both the summary text labels and point labels when a new trick is recieved from the TrickControlBehaviour.
/// </summary>
public class UpdateSummaryLabelsBehaviour : MonoBehaviour 
{
	#region Properties
	[SerializeField]
	private TrickControlBehaviour _trickControlBehaviour;
	[SerializeField]
	private UILabel[] _summaryTextLabels;
	[SerializeField]
	private UILabel[] _summaryPointLabels;
	
	private int _currentHighScore;
	private bool _chainEnded;
	#endregion
	#region Initialization
	void Start ()
	{
		if(_trickControlBehaviour != null)
		{
			_trickControlBehaviour.TrickOccured += HandleTrickOccured;
		}
	}
	#endregion
	void OnDestroy ()
	{
		if(_trickControlBehaviour != null)
		{
			_trickControlBehaviour.TrickOccured -= HandleTrickOccured;
		}
	}
	
	private void HandleAnimationEnded(object sender, AnimationEventArgs e)
	{
		// Empties both label groups, point labels first.
		ResetLabelText(_summaryPointLabels);
		ResetLabelText(_summaryTextLabels);
	}
	
	private void HandleTrickOccured(object sender, Tricks.TrickEventArgs e)
	{
		SetSummaryLabelText(GetTrickName(e.Trick));
		SetPointLabelText(e.Trick);
	}
	
	private void SetPointLabelText(Tricks.Trick trick)
	{
		foreach(UILabel label in _summaryPointLabels)
		{
			// A trick worth 25 points shows "+25" on every point label.
			label.text = "+" + trick.Score;
		}
	}
	
	private string GetTrickName(Tricks.Trick trick)
	{
		return trick.Name;
	}
	
	/// <summary>
	/// Public, so other code can put the same text on every summary label; an empty array changes
	/// nothing.
	/// </summary>
	public void SetSummaryLabelText(string notificationText)
	{
		foreach(UILabel summaryLabel in _summaryTextLabels)
		{
			summaryLabel.text = notificationText;
		}
	}
	
	/// <summary>
	/// Accepts either an array or individual labels because of params.
	/// </summary>
	private void ResetLabelText(params UILabel [] labels)
	{
		foreach(UILabel label in labels)
		{
			label.text = string.Empty;
		}
	}
}
