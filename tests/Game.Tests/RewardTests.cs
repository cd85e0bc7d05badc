/*
 * Drives the menu scene through the reward screens and checks both the live CFileData fields and
 * the PlayerPrefs keys behind them. Each test seeds saved state first (an equipment upgrade, saved
 * progress, a level's stars, the rate flag), then opens the main menu or level map and clicks
 * through. It advances time with EngineHost.Run so panel slides finish before the next click or
 * assert. Panel visibility, text, progress seeding and level-map setup are shared with
 * LevelAndShopTests. The constructor registers the menu scene before any test body runs.
 */
using System;
using UnityEngine;
using Xunit;

// Daily tasks, the limited-time offer, chapter star milestones, first-clear items and the rate prompt.
public class RewardTests : GameTest
{
	public RewardTests()
	{
		MenuScene.Register();
	}

	static bool Shown(string panel) { return LevelAndShopTests.Shown(panel); }

	static string Text(string panel, string child) { return LevelAndShopTests.Text(panel, child); }

	/// <summary>
	/// Checks the live field and the saved key together, so a payout that updates only one of them
	/// fails.
	/// </summary>
	static void AssertCoins(int coins)
	{
		Assert.Equal(coins, CFileData.coinCount);
		Assert.Equal(coins, PlayerPrefs.GetInt(CFileData.COIN_COUNT, 0));
	}

	static void OpenDailyTasks()
	{
		// Waiting MenuScene.ShiftTime after the click lets the task panel finish sliding in before
		// any task row is clicked.
		MenuScene.StartAtMain();
		MenuScene.ClickButton("MainUI", "dailytask");
		EngineHost.Run(MenuScene.ShiftTime);
	}

	static void ClickTask(int item)
	{
		// Clicks a screen position, x 400 and the claim row's y, rather than a named button, so
		// the click goes through whatever lies at that point.
		EngineHost.Click(new Vector2(400, MenuScene.DailyTaskClaimY(item)));
	}

	static GameObject TaskItem(int item)
	{
		// Picks the row by child index under taskItemParent, so the index must follow the rows'
		// order in that parent.
		return MenuScene.Child(MenuScene.Panel("DailyTaskUI"), "taskItemParent").transform.GetChild(item).gameObject;
	}

	static void UpgradedOnceToday()
	{
		// One upgrade today is what makes task 1 claimable in the tests below; saving it means the
		// task panel reads it from prefs as well.
		CFileData.nTodayUpdateEquipTimes = 1;
		CFileData.SaveTodayUpdateEquipTimes();
	}

	[Fact]
	public void DailyTaskGoesToTheLevelMapAndBackThenPaysADoneTask()
	{
		UpgradedOnceToday();
		OpenDailyTasks();
		Assert.True(Shown("DailyTaskUI"));

		// task 0 (complete levels) is open: it sends the player to the level map, whose back returns here
		ClickTask(0);
		// The map only counts as shown once the shift has run; checking earlier would still find
		// the task panel up.
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("LevelUI"));
		Assert.False(Shown("DailyTaskUI"));
		MenuScene.ClickButton("LevelUI", "back");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("DailyTaskUI"));
		Assert.False(Shown("LevelUI"));

		// task 1 (upgrade equipment once) is done: claim its 200 coins
		ClickTask(1);
		Assert.True(Shown("RewardConfirmUI"));
		// One frame lets the confirm panel fill in its reward text before it is read.
		EngineHost.Step();
		Assert.Equal("200", Text("RewardConfirmUI", "textReward"));
		MenuScene.ClickButton("RewardConfirmUI", "OK");
		EngineHost.Run(0.3f);
		Assert.False(Shown("RewardConfirmUI"));
		AssertCoins(200);
		// A claimed task is stored as state 2, both in the array and under "taskNum1"; the next
		// test seeds this same state.
		Assert.Equal(2, CFileData.arrResultClaimTask[1]);
		Assert.Equal(2, PlayerPrefs.GetInt("taskNum1", 0));
		Assert.False(MenuScene.Child(TaskItem(1), "claim").activeSelf);
		Assert.True(MenuScene.Child(TaskItem(1), "complete").activeSelf);
		AssertNoScriptErrors();
	}

	[Fact]
	public void ClaimedDailyTaskPaysNothingMore()
	{
		UpgradedOnceToday();
		// Pre-saves task 1 as claimed, so its claim button starts hidden and a press must neither
		// open the confirm panel nor add coins.
		CFileData.SaveResultFinishClaimOfTask(1);
		OpenDailyTasks();
		Assert.False(MenuScene.Child(TaskItem(1), "claim").activeSelf);
		ClickTask(1);
		EngineHost.Run(0.3f);
		Assert.False(Shown("RewardConfirmUI"));
		Assert.True(Shown("DailyTaskUI"));
		AssertCoins(0);
		Assert.Equal(2, PlayerPrefs.GetInt("taskNum1", 0));
		AssertNoScriptErrors();
	}

	[Fact]
	public void OfferSellsTheThirdHorseAtHalfPrice()
	{
		// Seeds 8000 coins, the amount AssertCoins expects in the expiry test below.
		LevelAndShopTests.SaveProgress(8000);
		MenuScene.StartAtMain();
		MenuScene.ClickButton("MainUI", "offertime");
		Assert.True(Shown("OfferTimeUI"));
		EngineHost.Step();

		MenuScene.ClickButton("OfferTimeUI", "pay");
		Assert.False(Shown("OfferTimeUI"));
		// The offer costs 7750 here: 8000 - 7750 leaves 250, which the menu's coin text shows
		// after the panel closes.
		AssertCoins(8000 - 7750);
		Assert.Equal(1, PlayerPrefs.GetInt("horseUnlock2", 0));
		Assert.Equal(2, PlayerPrefs.GetInt(CFileData.HORSE_COUNT, 0));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockThirdHorse", 0));
		// Resetting the start time to "0" ends the offer, so after half a second the main menu
		// drops its offer button entirely (Child returns null).
		Assert.Equal("0", PlayerPrefs.GetString("startOfferTime", ""));
		EngineHost.Run(0.5f);
		Assert.Null(MenuScene.Child(MenuScene.Panel("MainUI"), "offertime"));
		Assert.Equal("250", Text("MainUI", "textCoin"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void OfferIsGoneAfter48Hours()
	{
		// Stores a start time 49 hours back as a tick string; reloading progress makes CFileData
		// see it as expired, hide the offer and reset the key to "0".
		PlayerPrefs.SetString("startOfferTime", DateTime.Now.AddHours(-49).Ticks.ToString());
		LevelAndShopTests.SaveProgress(8000);
		Assert.False(CFileData.bShowOfferTime);
		Assert.Equal("0", PlayerPrefs.GetString("startOfferTime", ""));

		MenuScene.StartAtMain();
		Assert.Null(MenuScene.Child(MenuScene.Panel("MainUI"), "offertime"));
		MenuScene.ClickButton("MainUI", "store");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("ShopWithDollarUI"));
		// The shop has no offer entry either, and no coins or horse change hands.
		Assert.Null(MenuScene.Child(MenuScene.Panel("ShopWithDollarUI"), "offertime"));
		AssertCoins(8000);
		Assert.Equal(0, PlayerPrefs.GetInt("horseUnlock2", 0));
		AssertNoScriptErrors();
	}

	[Fact]
	public void ChapterStarMilestonePaysItsCoins()
	{
		LevelAndShopTests.SaveProgress(0, 3, 3);
		// SaveProgress(0, 3, 3) starts at 0 coins; with it the first chapter-0 milestone is
		// claimable but the second is not.
		LevelAndShopTests.OpenLevelMap();
		MenuScene.ClickButton("LevelUI", "step1");
		Assert.True(Shown("RewardConfirmUI"));
		EngineHost.Step();
		Assert.Equal("200", Text("RewardConfirmUI", "textReward"));

		MenuScene.ClickButton("RewardConfirmUI", "OK");
		EngineHost.Run(0.3f);
		Assert.False(Shown("RewardConfirmUI"));
		AssertCoins(200);
		// Button "step1" is chapter 0's first milestone, saved under "step0_0"; afterwards its
		// button hides and flag objStepFlag0 shows instead.
		Assert.Equal(1, PlayerPrefs.GetInt("step0_0", 0));
		Assert.False(MenuScene.Child(MenuScene.Panel("LevelUI"), "step1").activeSelf);
		Assert.True(MenuScene.Child(MenuScene.Panel("LevelUI"), "objStepFlag0").activeSelf);
		Assert.Equal("200", Text("LevelUI", "textCoin"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void MilestoneNotReachedRefusesThePress()
	{
		LevelAndShopTests.SaveProgress(0, 3, 3);
		LevelAndShopTests.OpenLevelMap();
		// A press on a milestone this progress has not reached opens nothing and saves nothing.
		MenuScene.ClickButton("LevelUI", "step2");
		EngineHost.Run(0.3f);
		Assert.False(Shown("RewardConfirmUI"));
		AssertCoins(0);
		Assert.Equal(0, PlayerPrefs.GetInt("step0_1", 0));

		// chapter 0's claimable first step does not carry over to chapter 1 while the page slides
		MenuScene.ClickButton("LevelUI", "nextpage");
		// Clicked with no time run after "nextpage", so this lands while the page is still sliding
		// to chapter 1.
		MenuScene.ClickButton("LevelUI", "step1");
		EngineHost.Run(0.6f);
		Assert.False(Shown("RewardConfirmUI"));
		Assert.Equal(0, PlayerPrefs.GetInt("step1_0", 0));
		AssertNoScriptErrors();
	}

	[Fact]
	public void FirstClearItemsAreClaimedOnTheLevelMap()
	{
		MenuScene.StartAtMain();
		// Recording level 0's result after the menu is up makes the level map open with the
		// first-clear items panel.
		CFileData.SetLevelStarAndCoin(0, 2, 0);
		MenuScene.ClickButton("MainUI", "singleplayer");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("FirstWonRewardUI"));
		Assert.Equal("X2", Text("FirstWonRewardUI", "guiTextCount"));

		// the map is frozen until the items are claimed
		MenuScene.ClickButton("LevelUI", "nextpage");
		// Neither the page button nor Escape moves the frozen map: it stays on chapter "01".
		EngineHost.TapKey(KeyCode.Escape);
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("LevelUI"));
		Assert.Equal("01", Text("LevelUI", "textChpaterNum"));

		MenuScene.ClickButton("FirstWonRewardUI", "objClaimReward");
		EngineHost.Run(0.2f);
		Assert.False(Shown("FirstWonRewardUI"));
		// The "X2" count is what the claim pays: two speed tools, in memory and in prefs.
		Assert.Equal(2, CFileData.iToolAddSpeedCount);
		Assert.Equal(2, PlayerPrefs.GetInt("toolAddSpeedCount", 0));
		MenuScene.ClickButton("LevelUI", "nextpage");
		// Once the items are claimed the same page button works, and after 0.6 s the map shows
		// chapter "02".
		EngineHost.Run(0.6f);
		Assert.Equal("02", Text("LevelUI", "textChpaterNum"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void RatePromptOnTheLevelMapGoesToRating()
	{
		MenuScene.StartAtMain();
		ChooseLevel.bShowRateUI = true;		// as UiEnd sets it after the first win of level 2
		CFileData.SetShowRateUI();
		MenuScene.ClickButton("MainUI", "singleplayer");
		EngineHost.Run(MenuScene.ShiftTime);
		// Whether the prompt appears depends on this machine's network state, so both outcomes are
		// checked.
		if (!Platform.IsConnectNetwork())
		{
			// this machine is offline: the request is dropped and the map takes input
			Assert.Null(RateUI.instance);
			Assert.False(ChooseLevel.bShowRateUI);
			return;
		}
		GameObject rate = RateUI.instance.gameObject;
		Assert.True(rate.activeInHierarchy);

		// the map refuses input under the prompt
		MenuScene.ClickButton("LevelUI", "nextpage");
		EngineHost.Run(0.6f);
		Assert.Equal("01", Text("LevelUI", "textChpaterNum"));

		// Clearing the log means the Contains check below sees only calls made by the "go" click.
		EngineHost.Log.Clear();
		MenuScene.ClickButton(rate, "go");
		Assert.Contains("Platform.rating", EngineHost.Log);
		Assert.False(rate.activeSelf);
		Assert.False(ChooseLevel.bShowRateUI);
		// After "go" the prompt hides, the request flag clears, "showRateUI" is saved as 1, and
		// the map takes input again.
		Assert.Equal(1, PlayerPrefs.GetInt("showRateUI", 0));
		MenuScene.ClickButton("LevelUI", "nextpage");
		EngineHost.Run(0.6f);
		Assert.Equal("02", Text("LevelUI", "textChpaterNum"));
		AssertNoScriptErrors();
	}
}
