using UnityEngine;

public class Localizer
{

	public Localizer ()
	{
	}
	/*
	 * A strategy that translates a word into the selected language
	 */
	public ILocalizerStrategy Strategy { private get; set; }

	/// <summary>
	/// With no strategy set, the text comes back unchanged.
	/// </summary>
	public string Localize (string originalText)
	{
		if (Strategy == null)
			return originalText;
		return Strategy.Localize(originalText);
	}
	/*
	 * Gets the default localizer, which uses the LocalizationPluginStrategy
	 */
	public static Localizer DefaultLocalizer {
		// A new Localizer and strategy are created on every access; nothing is cached.
		get { 
			ILocalizerStrategy
				localizeStrat = new LocalizationPluginStrategy();
			Localizer
				localizer = new Localizer(){
					Strategy = localizeStrat
			};
			return localizer; 
		}
	}
}
