/*
 * Checks that, with sound on after a tenth of a second of frames, each tap on the sound toggle
 * flips the setting off and then on again.
 */
using UnityEngine;
using Xunit;

public class UITouchTests : GameTest
{
	[Fact]
	public void EachPressOnTheSoundToggleFlipsTheSoundSetting()
	{
		var button = new GameObject("sound").AddComponent<ToggleSoundOnClickBehaviour>();
		Frames(0.1f);
		var settings = LazySingletonBehaviour<SettingsController>.Instance;
		Assert.True(settings.HasSound);

		UICamera.Tap(button.gameObject);
		Assert.False(settings.HasSound);
		UICamera.Tap(button.gameObject);
		Assert.True(settings.HasSound);
	}
}
