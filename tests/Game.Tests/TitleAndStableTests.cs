/*
 * Covers the title page and the stable main menu: the fake loading gate, the start button's two
 * paths, the daily login, more games, the exit prompt and browsing owned horses. Helpers seed
 * saved state: Returning marks the tutorial as done so start takes the stable intro, and OwnHorses
 * writes unlock keys and reloads CFileData. ClipLengths fix animation lengths so each time span
 * run is known in advance. Tests that need the network either assert it up front or branch on it.
 */
using UnityEngine;
using Xunit;

public class TitleAndStableTests : GameTest
{
	public TitleAndStableTests()
	{
		MenuScene.Register();
	}

	static GameObject Title { get { return UIFirstPage.instance.gameObject; } }

	static bool Shows(string panel) { return MenuScene.Shown(panel); }

	static void Returning()
	{
		CFileData.SaveCompleteBaseOperationTutorial();
	}

	static void OwnHorses(int count)
	{
		// Writes unlock keys only for horses 1 to count - 1 (count 3 unlocks 1 and 2), so horse 0
		// is taken as owned without a key.
		for (int i = 1; i < count; i++) PlayerPrefs.SetInt("horseUnlock" + i, 1);
		PlayerPrefs.SetInt(CFileData.HORSE_COUNT, count);
		// Reloading makes CFileData pick up the keys just written.
		RestartCFileData();
	}

	[Fact]
	public void LaunchShowsTheTitlePage()
	{
		// Keeping the fake loading screen up lets the test see the title before loading ends.
		MenuScene.StartAtTitle(fakeLoadingOver: false);

		Assert.True(Title.activeInHierarchy);
		Assert.True(MenuScene.Child(Title, "start").activeInHierarchy);
		Assert.False(Shows("DailyLoginUI"));
		Assert.Equal(1, PlayerPrefs.GetInt("ShowDailyBonus", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("firstAwakeMoreGame", 0));
		Assert.NotEqual("0", PlayerPrefs.GetString("startOfferTime", "0"));
		// After 5 s the fake loading is over and the daily bonus marker shows.
		EngineHost.Run(5f);
		Assert.True(Platform.bWaitFakeLoadingOver);
		Assert.False(UIFirstPage.bWaitLoadEnd);
		Assert.True(Shows("DailyBonusAwakeUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void TitleRefusesInputWhileTheFakeLoadingScreenIsUp()
	{
		MenuScene.StartAtTitle(fakeLoadingOver: false);

		MenuScene.ClickButton(Title, "gameset");
		// Settings is not even created while loading is up, so Panel returns null.
		Assert.Null(MenuScene.Panel("CenterUI"));
		EngineHost.Run(5f);
		MenuScene.ClickButton(Title, "gameset");
		Assert.True(Shows("CenterUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void StartOnAFirstRunGoesStraightToTheTutorialRace()
	{
		RaceScene.Register();
		MenuScene.StartAtTitle();

		MenuScene.ClickButton(Title, "start");
		EngineHost.Run(0.2f);

		Assert.Equal("GameScence", EngineHost.CurrentScene);
		Assert.NotNull(GameLogic.instance);
		// A first run starts race level 0 with the tutorial still marked incomplete.
		Assert.Equal(0, ChooseLevel.m_iLevelNum);
		Assert.False(CFileData.bCompleteBaseOperationOfTutorial);
		AssertNoScriptErrors();
	}

	[Fact]
	public void StartLaterPlaysTheStableIntroThenOpensTheMainMenu()
	{
		Returning();
		EngineHost.ClipLengths["LookAtStable"] = 2f;
		MenuScene.StartAtTitle();

		MenuScene.ClickButton(Title, "start");
		Assert.False(MenuScene.Child(Title, "start").activeInHierarchy);
		// With a 2 s clip, 1.2 s in the intro is still playing, the skip panel is up and stable
		// slot 1 is still hidden.
		EngineHost.Run(1.2f);
		Assert.True(Camera.main.animation.IsPlaying("LookAtStable"));
		Assert.True(Shows("JumpLookAtStable"));
		Assert.False(CloneHorseInStable.instance.arrHorseInStable[1].activeInHierarchy);

		// Running the rest of the clip plus the shift brings up the main menu, reveals slot 1 and
		// releases the UI lock.
		EngineHost.Run(2f + MenuScene.ShiftTime);
		Assert.True(Shows("MainUI"));
		Assert.False(Shows("JumpLookAtStable"));
		Assert.False(Title.activeInHierarchy);
		Assert.True(CloneHorseInStable.instance.arrHorseInStable[1].activeInHierarchy);
		Assert.False(ShiftUiWithBackground.g_bLockUI);
		AssertNoScriptErrors();
	}

	[Fact]
	public void StartIsRefusedWhileASettingsPanelIsOpen()
	{
		Returning();
		MenuScene.StartAtTitle();
		MenuScene.ClickButton(Title, "gameset");

		MenuScene.ClickButton(Title, "start");
		// Long enough for the intro and shift had start been taken; the start button stays and no
		// main menu is built.
		EngineHost.Run(1.2f + MenuScene.ShiftTime);

		Assert.False(UIFirstPage.bPlayStartAnim);
		Assert.True(MenuScene.Child(Title, "start").activeInHierarchy);
		Assert.Null(MenuScene.Panel("MainUI"));
		Assert.True(Shows("CenterUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void SkipTheStableIntro()
	{
		Returning();
		// A 30 s clip keeps the intro playing, so only the skip can end it in the time run.
		EngineHost.ClipLengths["LookAtStable"] = 30f;
		MenuScene.StartAtTitle();
		MenuScene.ClickButton(Title, "start");
		EngineHost.Run(1.2f);

		Click(MenuScene.Panel("JumpLookAtStable"));
		EngineHost.Run(MenuScene.ShiftTime);

		Assert.False(Camera.main.animation.IsPlaying("LookAtStable"));
		Assert.False(Shows("JumpLookAtStable"));
		Assert.True(Shows("MainUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void ClaimTheDailyLoginBonus()
	{
		Assert.True(Platform.IsConnectNetwork(), "the daily login needs this machine online (Platform.IsConnectNetwork)");
		RestartCFileData();
		MenuScene.StartAtTitle();
		Assert.True(Shows("DailyLoginUI"));

		GameObject claim = ClaimOfDay(0);
		// Day 0 pays 500 coins; a second click on the same claim pays nothing more.
		Click(claim);
		Assert.Equal(500, CFileData.coinCount);
		Assert.Equal(500, PlayerPrefs.GetInt("coinCount", 0));
		Assert.Equal(1, Platform.getDailyBonusDay());
		Assert.True(Platform.hasGetTodayBonus());
		Click(claim);
		Assert.Equal(500, CFileData.coinCount);

		MenuScene.ClickButton("DailyLoginUI", "oCancel");
		Assert.False(Shows("DailyLoginUI"));
		Assert.False(UIFirstPage.instance.bDisplayChildUI);
		AssertNoScriptErrors();
	}

	/// <summary>
	/// Walks the day rows in order and returns that row's claim button, or null when day is past
	/// the last row.
	/// </summary>
	static GameObject ClaimOfDay(int day)
	{
		int i = 0;
		foreach (Transform item in DailyLoginUI.instance.objDayUIParent.transform)
			if (i++ == day) return item.Find("claim").gameObject;
		return null;
	}

	[Fact]
	public void DailyLoginAlreadyClaimedTodayPaysNothing()
	{
		// Pre-records today's bonus, so the login panel opens neither at launch nor from its title
		// button.
		Platform.setDailyBonusDay();
		RestartCFileData();
		MenuScene.StartAtTitle();
		Assert.False(Shows("DailyLoginUI"));

		MenuScene.ClickButton(Title, "dailylogin");
		EngineHost.Run(1f);

		Assert.False(Shows("DailyLoginUI"));
		Assert.False(Shows("DailyBonusAwakeUI"));
		Assert.Equal(0, CFileData.coinCount);
		AssertNoScriptErrors();
	}

	[Fact]
	public void MoreGamesOpensThePlatformListAndRecordsTheFirstTap()
	{
		RestartCFileData();
		MenuScene.StartAtTitle();
		if (Shows("DailyLoginUI")) MenuScene.ClickButton("DailyLoginUI", "oCancel");
		EngineHost.Run(1f);
		// The more-games marker shows only when online.
		Assert.Equal(Platform.IsConnectNetwork(), Shows("MoreGameAwakeUI"));

		MenuScene.ClickButton(Title, "moregames");

		Assert.Contains("Platform.showMoreGames", EngineHost.Log);
		// The launch sets "firstAwakeMoreGame" to 1; the first tap moves it to 3 and records the
		// click.
		Assert.Equal(3, PlayerPrefs.GetInt("firstAwakeMoreGame", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("CompleteMoreGameClick", 0));
		Assert.False(Shows("MoreGameAwakeUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void ExitPromptNoReturnsAndYesQuits()
	{
		MenuScene.StartAtTitle();

		EngineHost.TapKey(KeyCode.Escape);
		Assert.True(Shows("ExitUI"));
		// The exit prompt counts as a child panel; "no" clears that and requests no quit.
		Assert.True(UIFirstPage.instance.bDisplayChildUI);
		MenuScene.ClickButton("ExitUI", "no");
		Assert.False(Shows("ExitUI"));
		Assert.False(UIFirstPage.instance.bDisplayChildUI);
		Assert.False(EngineHost.QuitRequested);

		EngineHost.TapKey(KeyCode.Escape);
		MenuScene.ClickButton("ExitUI", "yes");
		Assert.True(EngineHost.QuitRequested);
		AssertNoScriptErrors();
	}

	[Fact]
	public void BrowseTheOwnedHorsesInTheStable()
	{
		OwnHorses(3);
		MenuScene.StartAtMain();
		GameObject main = MenuScene.Panel("MainUI");
		GUIText name = MenuScene.Child(main, "textHorseName").guiText;
		Assert.Equal(PlayerHorseData.arrHorseInformation[0].strName, name.text);
		Assert.False(MenuScene.Child(main, "left").activeInHierarchy);

		MenuScene.ClickButton(main, "right");
		EngineHost.Run(1.1f);
		Assert.Equal(1, ShiftHorseOp.iCurHorseIndex);
		Assert.Equal(PlayerHorseData.arrHorseInformation[1].strName, name.text);
		// Browsing to horse 1 moves the camera to z 1.1.
		Assert.Equal(1.1f, Camera.main.transform.position.z, 3);
		MenuScene.ClickButton(main, "right");
		EngineHost.Run(1.1f);
		Assert.Equal(2, ShiftHorseOp.iCurHorseIndex);
		// The right button hides at the last owned horse, and left shows it again.
		Assert.False(MenuScene.Child(main, "right").activeInHierarchy);
		MenuScene.ClickButton(main, "left");
		EngineHost.Run(1.1f);
		Assert.Equal(1, ShiftHorseOp.iCurHorseIndex);
		Assert.True(MenuScene.Child(main, "right").activeInHierarchy);
		AssertNoScriptErrors();
	}

	[Fact]
	public void RightIsRefusedAtTheLastOwnedHorse()
	{
		MenuScene.StartAtMain();
		GameObject main = MenuScene.Panel("MainUI");
		GameObject right = MenuScene.Child(main, "right");
		// With only the default horse owned, right starts hidden, and clicking it leaves the index
		// and name unchanged.
		Assert.False(right.activeInHierarchy);

		MenuScene.ClickButton(main, "right");
		EngineHost.Run(1.1f);

		Assert.Equal(0, ShiftHorseOp.iCurHorseIndex);
		Assert.Equal(PlayerHorseData.arrHorseInformation[0].strName, MenuScene.Child(main, "textHorseName").guiText.text);
		AssertNoScriptErrors();
	}

	[Fact]
	public void PokeTheHorseBehindTheOpenDoor()
	{
		EngineHost.ClipLengths["ShakeHeadUD"] = 1f;
		EngineHost.ClipLengths["Breath"] = 1f;
		EngineHost.ClipLengths["ShakeHeadLR"] = 1f;
		MenuScene.StartAtMain();
		EngineHost.Run(2f);
		Animation horse = CloneHorseInStable.instance.arrHorseInStable[0].animation;
		Assert.False(horse.IsPlaying("ShakeHeadUD"));

		// A click at screen point 400, 240 lands on horse 0 and starts its head shake on the next
		// frame.
		EngineHost.Click(new Vector2(400, 240));
		EngineHost.Step();

		Assert.True(horse.IsPlaying("ShakeHeadUD"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void BackFromTheMainMenuToTheTitle()
	{
		OwnHorses(2);
		MenuScene.StartAtMain();
		MenuScene.ClickButton("MainUI", "right");
		EngineHost.Run(1.1f);

		MenuScene.ClickButton("MainUI", "back");
		EngineHost.Run(MenuScene.ShiftTime);

		Assert.False(Shows("MainUI"));
		Assert.True(Shows("TitleUI"));
		Assert.True(Title.activeInHierarchy);
		Assert.True(MenuScene.Child(Title, "start").activeInHierarchy);
		// Leaving the menu saves the browsed horse index and moves the camera back to (0, 3, -12).
		Assert.Equal(1, PlayerPrefs.GetInt("LastSelectHorseIndex", 0));
		Assert.True(CFileData.bShowDailyBonus);
		Assert.Equal(new Vector3(0, 3, -12), Camera.main.transform.position);
		AssertNoScriptErrors();
	}
}
