/*
 * Drives the menu scene with MenuScene clicks and simulated time from EngineHost, then checks
 * which panels DynamicLoadUI shows, the texts on them, and coin and equipment counts in both
 * CFileData's statics and PlayerPrefs. Each test seeds PlayerPrefs with SaveProgress, which
 * rereads them into CFileData, and then reaches a screen through StartAtMain or OpenLevelMap. A
 * panel change takes MenuScene.ShiftTime of simulated time, so clicks that switch panels are
 * followed by a run of that length before any assertion.
 */
using UnityEngine;
using Xunit;

// The level map to the race, the equipment upgrade, the shops and the way back from them.
public class LevelAndShopTests : GameTest
{
	/// <summary>
	/// Base constructors run first in C#, so GameTest has already reset the engine and the statics
	/// when Register runs, which is the order Register requires.
	/// </summary>
	public LevelAndShopTests()
	{
		MenuScene.Register();
	}

	internal static bool Shown(string panel) { return MenuScene.Shown(panel); }

	internal static GameObject Panel(string panel) { return MenuScene.Panel(panel); }

	/// <summary>
	/// Throws instead of failing an assertion when the panel was never loaded or has no such child.
	/// </summary>
	internal static string Text(string panel, string child) { return MenuScene.Child(Panel(panel), child).guiText.text; }

	// Saved progress: coins and the stars won on the first levels (every level won opens the next).
	internal static void SaveProgress(int coins, params int[] stars)
	{
		// Example: SaveProgress(0, 1, 1) writes levelNum0 = 1 and levelNum1 = 1, a star count of
		// 2, a max level of 3 and 0 coins.
		int total = 0;
		for (int i = 0; i < stars.Length; i++)
		{
			PlayerPrefs.SetInt("levelNum" + i, stars[i]);
			total += stars[i];
		}
		PlayerPrefs.SetInt(CFileData.STAR_COUNT, total);
		PlayerPrefs.SetInt(CFileData.MAX_LEVEL_NUM, stars.Length + 1);
		PlayerPrefs.SetInt(CFileData.COIN_COUNT, coins);
		// CFileData reads PlayerPrefs only in its static constructor, so without this restart the
		// values written above would never reach its statics.
		RestartCFileData();
	}

	internal static void OpenLevelMap()
	{
		MenuScene.StartAtMain();
		MenuScene.ClickButton("MainUI", "singleplayer");
		EngineHost.Run(MenuScene.ShiftTime);
	}

	/// <summary>
	/// Goes through the map, the level's slot and the info panel's next button, with a full screen
	/// change after each click.
	/// </summary>
	static void OpenHorseSelect(int level)
	{
		OpenLevelMap();
		MenuScene.ClickButton("LevelUI", "levelnum" + level);
		EngineHost.Run(MenuScene.ShiftTime);
		MenuScene.ClickButton("LevelInfoUI", "next");
		EngineHost.Run(MenuScene.ShiftTime);
	}

	static void AssertCoins(int coins)
	{
		Assert.Equal(coins, CFileData.coinCount);
		// The -1 default keeps a missing key from passing as a saved 0 coins.
		Assert.Equal(coins, PlayerPrefs.GetInt(CFileData.COIN_COUNT, -1));
	}

	/// <summary>
	/// Level indexes 1 and 2 are open because SaveProgress(0, 1, 1) marks levels 0 and 1 as won;
	/// the scene names are spelled as the game registers them.
	/// </summary>
	[Theory]
	[InlineData(2, "GameScence")]
	[InlineData(1, "DirectFarmScence")]
	public void PickALevelOnTheMapAndStartItsTrack(int level, string track)
	{
		RaceScene.Register();
		SaveProgress(0, 1, 1);
		OpenLevelMap();
		Assert.True(Shown("LevelUI"));
		Assert.False(Shown("MainUI"));
		Assert.Equal("01", Text("LevelUI", "textChpaterNum"));
		// On the first chapter the previous-page button is hidden.
		Assert.False(MenuScene.Child(Panel("LevelUI"), "propage").activeSelf);

		// chapter 2 needs 10 stars: its page shows the lock and the count, has no levels, and its slots open nothing
		MenuScene.ClickButton("LevelUI", "nextpage");
		// 0.6 s covers the page turn, which is shorter than a full screen change.
		EngineHost.Run(0.6f);
		Assert.Equal("02", Text("LevelUI", "textChpaterNum"));
		GameObject page = MenuScene.Child(Panel("LevelUI"), "page1");
		Assert.True(MenuScene.Child(page, "textStarCount").activeInHierarchy);
		Assert.Equal("10", MenuScene.Child(page, "textStarCount").guiText.text);
		Assert.Null(MenuScene.Child(page, "level_1_0"));
		MenuScene.ClickButton("LevelUI", "levelnum0");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("LevelUI"));
		// The info panel was never loaded, so clicking a slot on the locked page opened nothing.
		Assert.Null(Panel("LevelInfoUI"));
		MenuScene.ClickButton("LevelUI", "propage");
		EngineHost.Run(0.6f);
		Assert.Equal("01", Text("LevelUI", "textChpaterNum"));

		MenuScene.ClickButton("LevelUI", "levelnum" + level);
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("LevelInfoUI"));
		Assert.False(Shown("LevelUI"));
		Level info = LevelInformation.arrLevel[level];
		Assert.Equal(info.strLevelName, Text("LevelInfoUI", "textRaceName"));
		Assert.Equal(info.sMatchLength + " m", Text("LevelInfoUI", "textRound"));
		// Three players are the player plus the two AI riders asserted further down.
		Assert.Equal("3 players", Text("LevelInfoUI", "textCompetitors"));

		MenuScene.ClickButton("LevelInfoUI", "next");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("HorseSelectUI"));
		Assert.False(Shown("LevelInfoUI"));

		MenuScene.ClickButton("HorseSelectUI", "start");
		// The shift scene must appear within 1 s of start, and the track within a further 0.2 s.
		Assert.True(RaceScene.RunUntil(() => EngineHost.CurrentScene == "ShiftScence", 1f));
		Assert.True(RaceScene.RunUntil(() => EngineHost.CurrentScene == track, 0.2f));
		// One frame lets the track scene's objects start before their statics are read.
		EngineHost.Step();
		Assert.Equal(level, ChooseLevel.m_iLevelNum);
		Assert.Same(RaceScene.Logic, GameLogic.instance.gameObject);
		Assert.Equal(2, CommonData.m_AiCount);
		Assert.Equal(EuRaceState.raceBefore, GameLogic.m_euRaceState);
		AssertNoScriptErrors();
	}

	[Fact]
	public void UpgradeTheSaddleInHorseSelect()
	{
		// With 1000 coins the saddle's first level at 200 leaves 800, and the next level is shown
		// at 400.
		SaveProgress(1000, 1, 1);
		OpenHorseSelect(2);
		GameObject select = Panel("HorseSelectUI");
		MenuScene.ClickButton(select, "saddle");
		Assert.Equal("200", Text("HorseSelectUI", "textPay"));

		MenuScene.ClickButton(select, "pay");
		AssertCoins(800);
		// The first index is horse 0, the only horse a fresh save has in this test.
		Assert.Equal(1, CFileData.arrEuipLevelHorse[0, (int)EQUIP_NAME.enum_equip_saddle]);
		Assert.Equal(1, PlayerPrefs.GetInt("0_saddle", 0));
		Assert.Equal(1, PlayerPrefs.GetInt(CFileData.TODAYUPDATEEQUIPTIMES, 0));
		Assert.Equal("800", Text("HorseSelectUI", "textCoin"));
		Assert.Equal("400", Text("HorseSelectUI", "textPay"));
		Assert.True(Shown("HorseSelectUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void UpgradeWithTooFewCoinsOpensTheCoinShopWhoseBackReturnsToHorseSelect()
	{
		// 100 coins is less than the price, so pay leaves coins, equipment level and the daily
		// upgrade count unchanged and opens the coin shop instead.
		SaveProgress(100, 1, 1);
		OpenHorseSelect(2);
		MenuScene.ClickButton("HorseSelectUI", "pay");
		Assert.True(Shown("ShopWithDollarUI"));
		Assert.False(Shown("HorseSelectUI"));
		// The shop records horse select as the screen it came from, and its back button returns to
		// that screen.
		Assert.Equal(EuEnableUI.enum_ui_horse_select, DynamicLoadUI.euShopPriviourUI);
		AssertCoins(100);
		Assert.Equal(0, CFileData.arrEuipLevelHorse[0, (int)EQUIP_NAME.enum_equip_rein]);
		Assert.Equal(0, CFileData.nTodayUpdateEquipTimes);

		EngineHost.Run(0.2f);
		MenuScene.ClickButton("ShopWithDollarUI", "back");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("HorseSelectUI"));
		Assert.False(Shown("ShopWithDollarUI"));
		// After the return the UI lock is released, so the restored panel accepts input again.
		Assert.False(ShiftUiWithBackground.g_bLockUI);
		AssertNoScriptErrors();
	}

	[Fact]
	public void ToolShopFromTheCoinShopBuysAShieldAndCancelsBackOut()
	{
		// 2000 coins minus the 1250 shield price leaves the 750 asserted after OK.
		SaveProgress(2000);
		MenuScene.StartAtMain();
		MenuScene.ClickButton("MainUI", "store");
		EngineHost.Run(MenuScene.ShiftTime);
		MenuScene.ClickButton("ShopWithDollarUI", "horse");
		EngineHost.Run(0.2f);
		Assert.True(Shown("ShopWithToolUI"));
		Assert.False(Shown("ShopWithDollarUI"));

		MenuScene.ClickButton("ShopWithToolUI", "toolShield");
		Assert.True(Shown("BuyToolConfirmUI"));
		EngineHost.Step();
		Assert.Equal("1250", Text("BuyToolConfirmUI", "textReward"));
		MenuScene.ClickButton("BuyToolConfirmUI", "OK");
		EngineHost.Run(0.2f);
		Assert.False(Shown("BuyToolConfirmUI"));
		AssertCoins(750);
		Assert.Equal(1, CFileData.iToolShieldCount);
		Assert.Equal(1, PlayerPrefs.GetInt("toolShieldCount", 0));
		Assert.Equal("OWN: 1", Text("ShopWithToolUI", "textOfShieldCount"));

		// cancel closes the dialog and buys nothing
		MenuScene.ClickButton("ShopWithToolUI", "toolAddSpeed");
		EngineHost.Step();
		MenuScene.ClickButton("BuyToolConfirmUI", "cancel");
		Assert.False(Shown("BuyToolConfirmUI"));

		// so does pressing OK and sliding off it before letting go
		MenuScene.ClickButton("ShopWithToolUI", "toolAddSpeed");
		EngineHost.Step();
		Vector2 ok = EngineHost.ScreenCenter(MenuScene.Child(Panel("BuyToolConfirmUI"), "OK"));
		EngineHost.MousePosition = ok;
		EngineHost.MouseDown();
		EngineHost.Step();
		// y 2 is below every grid button, since the lowest row's rects start at y 4, so the
		// release lands on no button.
		EngineHost.MousePosition = new Vector3(ok.x, 2, 0);
		EngineHost.Step();
		EngineHost.MouseUp();
		EngineHost.Step();
		Assert.False(Shown("BuyToolConfirmUI"));
		AssertCoins(750);
		Assert.Equal(0, CFileData.iToolAddSpeedCount);

		// and the shop still answers: back goes to the main menu that opened the coin shop
		MenuScene.ClickButton("ShopWithToolUI", "back");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("MainUI"));
		Assert.False(Shown("ShopWithToolUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void ToolWithTooFewCoinsOpensTheCoinShop()
	{
		// 900 coins is less than the auto-jump price, so the coin shop opens, no confirm dialog
		// appears and nothing is saved.
		SaveProgress(900);
		MenuScene.StartAtMain();
		MenuScene.ClickButton("MainUI", "shop");
		EngineHost.Run(MenuScene.ShiftTime);
		MenuScene.ClickButton("ShopWithToolUI", "toolAutoJump");
		Assert.True(Shown("ShopWithDollarUI"));
		Assert.False(Shown("ShopWithToolUI"));
		Assert.False(Shown("BuyToolConfirmUI"));
		// The tip is set on the tool shop panel even though that panel is now hidden.
		Assert.Equal("you need more golds !", Text("ShopWithToolUI", "textCoinLessTip"));
		AssertCoins(900);
		Assert.Equal(0, PlayerPrefs.GetInt("toolAutoJumpCount", 0));
		AssertNoScriptErrors();
	}

	[Fact]
	public void CoinPackIsBilledUnpaidSoNoCoinsArrive()
	{
		SaveProgress(500);
		MenuScene.StartAtMain();
		MenuScene.ClickButton("MainUI", "store");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("ShopWithDollarUI"));
		// Clearing the log leaves only the entries caused by the card click.
		EngineHost.Log.Clear();

		MenuScene.ClickButton("ShopWithDollarUI", "card3");
		EngineHost.Run(0.5f);
		// The third card is billed with index 2, while the coin count and its text stay at 500.
		Assert.Contains("Platform.callBilling 2", EngineHost.Log);
		AssertCoins(500);
		Assert.Equal("500", Text("ShopWithDollarUI", "textCoinCount"));
		Assert.True(Shown("ShopWithDollarUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void LevelMapVideoPays100CoinsShownOnTheMap()
	{
		OpenLevelMap();
		MenuScene.ClickButton("LevelUI", "videoad");
		Assert.True(Shown("VideoRewardUI"));
		// The video dialog records the level map as the screen beneath it.
		Assert.Equal(EuEnableUI.enum_ui_level, DynamicLoadUI.euBelowVideoAdUI);
		MenuScene.ClickButton("LevelUI", "nextpage");
		EngineHost.Run(0.6f);
		// While the dialog is open, the page-turn click is ignored and the map stays on chapter
		// 01.
		Assert.Equal("01", Text("LevelUI", "textChpaterNum"));

		MenuScene.ClickButton("VideoRewardUI", "OK");
		// The map's coin text already shows 100 right after OK, before the dialog's 0.2 s close.
		Assert.Equal("100", Text("LevelUI", "textCoin"));
		EngineHost.Run(0.2f);
		Assert.False(Shown("VideoRewardUI"));
		AssertCoins(100);
		Assert.True(Shown("LevelUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void CoinShopOpenedFromTheLevelMapGoesBackToIt()
	{
		OpenLevelMap();
		MenuScene.ClickButton("LevelUI", "store");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("ShopWithDollarUI"));
		Assert.False(Shown("LevelUI"));
		Assert.Equal(EuEnableUI.enum_ui_level, DynamicLoadUI.euShopPriviourUI);

		// Escape acts as the shop's back button and returns to the level map that opened the shop,
		// not to the main menu.
		EngineHost.TapKey(KeyCode.Escape);
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("LevelUI"));
		Assert.False(Shown("ShopWithDollarUI"));
		Assert.False(Shown("MainUI"));
		Assert.False(ShiftUiWithBackground.g_bLockUI);
		AssertNoScriptErrors();
	}
}
