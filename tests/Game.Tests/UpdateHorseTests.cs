/*
 * Drives the myhorse screen through the menu scene and checks what buying a horse or upgrading
 * equipment writes to PlayerPrefs, CFileData and the on-screen texts. Each test seeds coins and
 * the reached level in PlayerPrefs, restarts CFileData, opens the screen from the main menu and
 * clicks its buttons. Refused purchases are checked by asserting that nothing changed.
 */
using UnityEngine;
using Xunit;

// The "my horse" screen, opened by the main menu's myhorse button: buy a horse, upgrade its equipment.
public class UpdateHorseTests : GameTest
{
	/// <summary>
	/// xUnit builds a fresh instance for each test, so the menu scene is registered again before
	/// every test.
	/// </summary>
	public UpdateHorseTests()
	{
		MenuScene.Register();
	}

	static bool Shown(string panel) { return MenuScene.Shown(panel); }

	static string Text(string name)
	{
		return MenuScene.Child(MenuScene.Panel("UpdateHorseUI"), name).guiText.text;
	}

	// Main menu -> myhorse with these coins and levels reached; with toStall1, browse right to horse 1 (Storm: 5000 coins, level 4).
	static void OpenMyHorse(int coins, int maxLevel, bool toStall1)
	{
		PlayerPrefs.SetInt(CFileData.COIN_COUNT, coins);
		PlayerPrefs.SetInt(CFileData.MAX_LEVEL_NUM, maxLevel);
		// Comes after the two SetInt calls so CFileData starts from the seeded values; the
		// purchase tests expect coinCount to equal the seed.
		RestartCFileData();
		MenuScene.StartAtMain();
		MenuScene.ClickButton("MainUI", "myhorse");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("UpdateHorseUI"));
		if (!toStall1) return;
		MenuScene.ClickButton("UpdateHorseUI", "right");
		// Waits out the move to the next stall before its texts are read.
		EngineHost.Run(1.2f);
		Assert.Equal("Storm", Text("textHorseName"));
		Assert.Equal("5000", Text("textPay"));
	}

	static void AssertHorse1NotBought(int coins)
	{
		Assert.Equal(coins, CFileData.coinCount);
		// Unbought state: horse 1's unlock key is still 0, and only one horse is counted.
		Assert.Equal(0, PlayerPrefs.GetInt("horseUnlock1", 0));
		Assert.Equal(1, CFileData.horseCount);
		Assert.False(CFileData.arrbHorseUnlock[1]);
	}

	[Fact]
	public void LockedHorseBoughtWithEnoughCoins()
	{
		OpenMyHorse(6000, 4, true);
		MenuScene.ClickButton("UpdateHorseUI", "pay");
		// 6000 coins minus Storm's price of 5000 leaves 1000, both in memory and in PlayerPrefs.
		Assert.Equal(1000, CFileData.coinCount);
		Assert.Equal(1000, PlayerPrefs.GetInt(CFileData.COIN_COUNT, -1));
		Assert.Equal(1, PlayerPrefs.GetInt("horseUnlock1", 0));
		Assert.Equal(2, PlayerPrefs.GetInt(CFileData.HORSE_COUNT, 0));
		Assert.Equal("1000", Text("textCoin"));
		Assert.Equal("400", Text("textPay"));		// now owned: the price of its first equipment upgrade

		MenuScene.ClickButton("UpdateHorseUI", "back");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("MainUI"));
		Assert.False(Shown("UpdateHorseUI"));
		Assert.Equal(0, ShiftHorseOp.iCurHorseIndex);	// back at the horse the player came with
		AssertNoScriptErrors();
	}

	[Fact]
	public void RefusedWhenLevelTooLow()
	{
		OpenMyHorse(6000, 1, true);
		MenuScene.ClickButton("UpdateHorseUI", "pay");
		AssertHorse1NotBought(6000);
		Assert.Equal("Unlock at level 4", Text("textRemark"));
		Assert.True(Shown("UpdateHorseUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void RefusedWhenCoinsShortOpensDollarShop()
	{
		OpenMyHorse(4000, 4, true);
		MenuScene.ClickButton("UpdateHorseUI", "pay");
		AssertHorse1NotBought(4000);
		Assert.True(Shown("ShopWithDollarUI"));
		Assert.False(Shown("UpdateHorseUI"));
		// The shop records the update-horse screen as the one it came from, so its back button
		// returns there.
		Assert.Equal(EuEnableUI.enum_ui_update_horse, DynamicLoadUI.euShopPriviourUI);

		MenuScene.ClickButton("ShopWithDollarUI", "back");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("UpdateHorseUI"));
		Assert.Equal("Storm", Text("textHorseName"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void OwnedHorseEquipmentUpgraded()
	{
		OpenMyHorse(1000, 1, false);
		MenuScene.ClickButton("UpdateHorseUI", "saddle");
		MenuScene.ClickButton("UpdateHorseUI", "pay");
		// Keys take the form horse index, underscore, part name; only horse 0's saddle rose to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("0_saddle", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("0_rein", 0));
		// The saddle upgrade cost 200 coins: 1000 went down to 800.
		Assert.Equal(800, CFileData.coinCount);
		Assert.Equal(800, PlayerPrefs.GetInt(CFileData.COIN_COUNT, -1));
		Assert.Equal(1, PlayerPrefs.GetInt("todayUpdateEquiTimes", 0));
		Assert.Equal("800", Text("textCoin"));
		Assert.Equal("400", Text("textPay"));
		Assert.Equal(1, CFileData.horseCount);
		AssertNoScriptErrors();
	}
}
