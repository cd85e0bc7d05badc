/*
 * Opens the settings panel (CenterUI) from the title page in the constructor, so every test starts
 * with it open and the title flagged as showing a child panel. The first test toggles each
 * setting, sees CFileData change at once, then closes the panel and checks the saved keys and a
 * reload from them. The second shows the credits panel blocking settings input until it is closed,
 * and Escape closing and saving the panel.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	public SettingsTests()
	{
		MenuScene.Register();
		MenuScene.StartAtTitle();
		MenuScene.ClickButton(UIFirstPage.instance.gameObject, "gameset");
	}

	/// <summary>
	/// Looked up on each use, so it reflects the panel's current state after clicks.
	/// </summary>
	static GameObject Center { get { return MenuScene.Panel("CenterUI"); } }

	[Fact]
	public void ChangedSettingsAreSavedWhenThePanelCloses()
	{
		Assert.True(Center.activeInHierarchy);
		Assert.True(UIFirstPage.instance.bDisplayChildUI);
		// Each button is clicked once; the four toggles start on and end off, and the later checks
		// find a saved width of 0.5.
		foreach (string button in new[] { "sound", "music", "notify", "manual", "sensitive", "username" })
			MenuScene.ClickButton(Center, button);

		Assert.False(CFileData.bSound);
		Assert.False(CFileData.bMusic);
		Assert.False(CFileData.bNotify);
		Assert.False(CFileData.bGravity);
		Assert.False(MenuScene.Child(Center, "objSoundFlag").activeSelf);
		Assert.Equal(CFileData.strUsername, MenuScene.Child(Center, "textUserName").guiText.text);

		MenuScene.ClickButton(Center, "cancel");

		Assert.False(Center.activeInHierarchy);
		Assert.False(UIFirstPage.instance.bDisplayChildUI);
		// Prefs are read with default 1, so 0 proves the cancel click wrote each key rather than a
		// missing key passing.
		Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("music", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("notify", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("isgravity", 1));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("width", 0), 2);
		Assert.Equal(0, PlayerPrefs.GetInt("flurryCloseNotify", 1));
		// Turning notifications off also cancels a scheduled notification and sends the
		// close-notification event through Platform.
		Assert.Contains("Platform.cancelNotification 2", EngineHost.Log);
		Assert.Contains("Platform.flurryEvent_CloseNotification", EngineHost.Log);
		Assert.True(UiPlayerGaming.bRefreshControl);
		// Reloading CFileData from prefs shows the saved values survive a restart, not just the
		// live fields.
		RestartCFileData();
		Assert.False(CFileData.bSound);
		Assert.False(CFileData.bMusic);
		Assert.False(CFileData.bGravity);
		Assert.Equal(0.5f, CFileData.sens_width, 2);
		Assert.Equal(PlayerPrefs.GetString("username", ""), CFileData.strUsername);
		AssertNoScriptErrors();
	}

	[Fact]
	public void CreditsOpenFreezeTheSettingsAndCloseAgain()
	{
		MenuScene.ClickButton(Center, "credit");
		GameObject credits = MenuScene.Panel("CreditsUI");
		Assert.True(credits.activeInHierarchy);
		// Sound starts on, so still reading true proves the click under the credits panel was
		// ignored.
		MenuScene.ClickButton(Center, "sound");
		Assert.True(CFileData.bSound);

		MenuScene.ClickButton(credits, "cancel");

		Assert.False(credits.activeInHierarchy);
		Assert.True(Center.activeInHierarchy);
		// With credits closed the same button works again.
		MenuScene.ClickButton(Center, "sound");
		Assert.False(CFileData.bSound);
		// Escape closes settings the same way cancel does, saving sound as 0.
		EngineHost.TapKey(KeyCode.Escape);
		Assert.False(Center.activeInHierarchy);
		Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
		AssertNoScriptErrors();
	}
}
