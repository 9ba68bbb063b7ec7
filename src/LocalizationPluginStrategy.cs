/*
 * Localize returns whatever Language.GetAllSheets gives for the input text.
 */
using UnityEngine;

public class LocalizationPluginStrategy : ILocalizerStrategy
{

	public LocalizationPluginStrategy ()
	{
	}

	public string Localize (string originalText)
	{
		return Language.GetAllSheets(originalText);
	}
}
