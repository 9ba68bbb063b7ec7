using UnityEngine;

/// <summary>
/// The label's first text is kept as a format string. For example, "Updating {0}%" with 42 gives
/// "Updating 42%".
/// </summary>
[RequireComponent(typeof(UILabel))]
public class StringReplaceLabel : MonoBehaviour
{
	private UILabel _label;
	private string _baseText;

	void Awake ()
	{
		_label = GetComponent<UILabel>();
	}

	public void SetValue (params object[] values)
	{
		if (string.IsNullOrEmpty (_baseText)) {
			_baseText = _label.text;
		}
		_label.text = string.Format (_baseText, values);
	}
}
