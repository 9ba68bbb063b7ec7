/*
 * Sets the UILabel's text to the default localizer's string for Key, in Awake and on each Key
 * assignment. A null or empty key or translation leaves the text unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LabelLocalizerBehavior : MonoBehaviour
{
	[SerializeField]
	private string m_Key;

	public string Key
	{
		get
		{
			return m_Key;
		}
		set
		{
			m_Key = value;
			LocalizeForKey(value);
		}
	}

	void Awake()
	{
		LocalizeForKey(m_Key);
	}

	private void LocalizeForKey(string key)
	{
		Localizer localizer = Localizer.DefaultLocalizer;

		UILabel label = GetComponent<UILabel>();
		if (label == null || key == null || key == string.Empty)
			return;

		string localizedString = localizer.Localize(key);
		if (string.IsNullOrEmpty(localizedString))
			return;

		label.text = localizedString;
	}
}
