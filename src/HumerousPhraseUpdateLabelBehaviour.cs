using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UILabel))]
public class HumerousPhraseUpdateLabelBehaviour : MonoBehaviour 
{
	#region Fields
	//Editor exposed fields
	[SerializeField]
	List<string> _humerousPhrases;
	[SerializeField]
	float _shortestTimeToUpdate = 3.0f;
	[SerializeField]
	float _longestTimeTOUpdate = 10.0f;
	
	//Private vars
	UILabel _label;
	#endregion
	
	#region First call
	
	void Start()
	{
		_label = GetComponent<UILabel>();
		UpdateLabel();
	}

	#endregion

	#region Label updating
	IEnumerator UpdateLabelAfterRandomDelay()
	{
		// Random.Range with float arguments includes both ends, so the wait is anywhere from the
		// shortest to the longest time.
		yield return new WaitForSeconds(Random.Range(_shortestTimeToUpdate,_longestTimeTOUpdate));
		UpdateLabel();
	}

	/// <summary>
	/// Updates the label to a random humerous string and starts the process to keep repeating this.
	/// </summary>
	void UpdateLabel()
	{
		if(_humerousPhrases.Count > 0)
		{
			// The int overload of Random.Range excludes its upper bound, so the last phrase in the
			// list is never picked while others remain; with one phrase left the index is always
			// 0.
			string phrase = _humerousPhrases[Random.Range(0, _humerousPhrases.Count-1)];
			_label.text = phrase + "...";
			// Each phrase is removed after use so none repeats; once the list is empty the label
			// keeps its last text but the delay loop keeps running.
			_humerousPhrases.Remove(phrase);
		}
		
		StartCoroutine( UpdateLabelAfterRandomDelay());
	}
	#endregion
}
