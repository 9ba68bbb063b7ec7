/*
 * Shows the current chain length as text such as "3x!" each time the trick controller reports a
 * trick start, and clears the label in Start.
 */
using UnityEngine;

public class UpdateChainTrickLabelBehaviour : MonoBehaviour
{
	[SerializeField]
	private UILabel _label;
	[SerializeField]
	private TrickControlBehaviour _trickControl;
	
	#region Initialization
	void Awake()
	{
		if(_trickControl != null)
		{
			_trickControl.TrickStarted += HandleTrickStarted;
		}
	}
	
	void Start()
	{
		ResetLabel();
	}
	#endregion
	void OnDestroy()
	{
		if(_trickControl != null)
		{
			_trickControl.TrickStarted -= HandleTrickStarted;
		}
	}
	
	private void ResetLabel()
	{
		_label.text = string.Empty;
	}

	private void HandleTrickStarted (object sender, Tricks.TrickEventArgs e)
	{
		// The count comes from the event's trick list; three tricks show "3x!".
		_label.text = e.TrickList.Count + "x!";
	}
}
