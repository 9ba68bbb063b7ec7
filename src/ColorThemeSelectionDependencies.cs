/*
 * Groups the theme list, the Oval initializer and sender, and the theme changer so they can be
 * passed together.
 */
using UnityEngine;
using ColorThemes;

public struct ColorThemeSelectionDependencies
{
	public Behaviours.ColorThemeListBehaviour ColorThemeList {get; set;}
	public Oval.IOvalInitializer OvalInitializer {get; set;}
	public Oval.IOvalSender OvalSender {get; set;}
	public ColorThemeChanger ColorThemeChanger {get; set;}
}
