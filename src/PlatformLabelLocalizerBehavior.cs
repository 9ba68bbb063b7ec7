/*
 * Localizes a UILabel in Start using m_defaultKey, and replaces the result with the key of any
 * entry whose platform matches the running one. It builds its own Localizer with the plugin
 * strategy instead of using the default localizer.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlatformLocalizationSetting
{
	[SerializeField]
	private RuntimePlatform m_platform;
	[SerializeField]
	private string m_key;

	public RuntimePlatform Platform
	{
		get
		{
			return m_platform;
		}
	}

	public string Key
	{
		get
		{
			return m_key;
		}
	}
}

[RequireComponent(typeof(UILabel))]
public class PlatformLabelLocalizerBehavior : MonoBehaviour
{
	[SerializeField]
	private string m_defaultKey;
	[SerializeField]
	private List<PlatformLocalizationSetting> m_platformLocalizations = new List<PlatformLocalizationSetting>();

	void Start()
	{
		LocalizationPluginStrategy localizationStrategy = new LocalizationPluginStrategy();

		Localizer defaultLocalizer = new Localizer();
		defaultLocalizer.Strategy = localizationStrategy;
		
		UILabel label = GetComponent<UILabel>();
		if (label != null && m_defaultKey != null && m_defaultKey != string.Empty)
		{
			string localizedString = defaultLocalizer.Localize(m_defaultKey);

			for (int i = 0; i < m_platformLocalizations.Count; ++i)
			{
				// Every entry is checked, so when several match the same platform the last one
				// wins.
				if (Application.platform == m_platformLocalizations[i].Platform)
				{
					localizedString = defaultLocalizer.Localize(m_platformLocalizations[i].Key);
				}
			}

			// An empty result leaves the label's existing text in place.
			if (!string.IsNullOrEmpty(localizedString))
				label.text = localizedString;
		}
	}
}
