/*
 * Drives the menu's panel manager DynamicLoadUI through MenuScene clicks and engine time, then
 * checks which panels show and which screen each one records as the one beneath. The reflection
 * sweep at the end pairs every public Active method with its field and its Inactive method, for
 * both phone sizes.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The menu scene's panel manager, driven as the screens call it.
public class DynamicLoadUITests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so the menu scene is registered before every
	/// test.
	/// </summary>
	public DynamicLoadUITests()
	{
		MenuScene.Register();
	}

	static bool Shown(string panel) { return MenuScene.Shown(panel); }

	[Fact]
	public void MainMenuToToolShopBuyAndBack()
	{
		// 1000 coins to start. The 250 left after the purchase means the item cost 750.
		PlayerPrefs.SetInt(CFileData.COIN_COUNT, 1000);
		RestartCFileData();
		MenuScene.StartAtMain();
		Assert.True(Shown("MainUI"));
		Assert.False(Shown("TitleUI"));
		Assert.False(ShiftUiWithBackground.g_bLockUI);

		MenuScene.ClickButton("MainUI", "shop");
		// Running for ShiftTime lets the panel slide finish before the checks.
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("ShopWithToolUI"));
		Assert.False(Shown("MainUI"));
		// The shop records the main menu as the screen to go back to.
		Assert.Equal(EuEnableUI.enum_ui_main, DynamicLoadUI.euShopPriviourUI);

		// buy a speed item through the confirm dialog the shop opens through DynamicLoadUI
		MenuScene.ClickButton("ShopWithToolUI", "toolAddSpeed");
		Assert.True(Shown("BuyToolConfirmUI"));
		MenuScene.ClickButton("BuyToolConfirmUI", "OK");
		EngineHost.Run(0.5f);
		Assert.False(Shown("BuyToolConfirmUI"));
		Assert.Equal(250, CFileData.coinCount);
		Assert.Equal(250, PlayerPrefs.GetInt(CFileData.COIN_COUNT, -1));
		Assert.Equal(1, PlayerPrefs.GetInt("toolAddSpeedCount", 0));
		// The shop's counter shows the new item count.
		Assert.Equal("OWN: 1", MenuScene.Child(MenuScene.Panel("ShopWithToolUI"), "textOfAddSpeedCount").guiText.text);

		MenuScene.ClickButton("ShopWithToolUI", "back");
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("MainUI"));
		Assert.False(Shown("ShopWithToolUI"));
		Assert.False(ShiftUiWithBackground.g_bLockUI);
		// Back on the main menu, the coin label shows the 250 left.
		Assert.Equal("250", MenuScene.Child(MenuScene.Panel("MainUI"), "textCoin").guiText.text);
		AssertNoScriptErrors();
	}

	[Fact]
	public void PlayedVideoOpensRewardAndOkPays100Coins()
	{
		MenuScene.StartAtMain();
		MenuScene.ClickButton("MainUI", "shop");
		EngineHost.Run(MenuScene.ShiftTime);
		GameObject shop = MenuScene.Panel("ShopWithToolUI");
		// Before any ad, the shop's video button carries the manager's light texture.
		Assert.Same(DynamicLoadUI.instance.textureLightVideoAdBtn, MenuScene.Child(shop, "videoad").guiTexture.texture);

		MenuScene.ClickButton(shop, "videoad");		// Platform.PlayAd: the video completes at once
		Assert.True(Shown("VideoRewardUI"));
		Assert.True(DynamicLoadUI.bShowVideoADUI);
		Assert.Equal(EuEnableUI.enum_ui_shop_tool, DynamicLoadUI.euBelowVideoAdUI);

		MenuScene.ClickButton(shop, "back");			// the shop is covered: no way back
		EngineHost.Run(MenuScene.ShiftTime);
		Assert.True(Shown("ShopWithToolUI"));

		MenuScene.ClickButton("VideoRewardUI", "OK");
		EngineHost.Run(0.2f);
		Assert.False(Shown("VideoRewardUI"));
		Assert.False(DynamicLoadUI.bShowVideoADUI);
		// Each OK adds 100 coins: 100 after the first reward, and 200 after the second one below.
		Assert.Equal(100, CFileData.coinCount);
		Assert.Equal(100, PlayerPrefs.GetInt(CFileData.COIN_COUNT, -1));
		Assert.Equal("100", MenuScene.Child(shop, "textCoin").guiText.text);

		Platform.PlayAd();		// the platform's own call, a second time: the kept panel shows again
		Assert.True(Shown("VideoRewardUI"));
		MenuScene.ClickButton("VideoRewardUI", "OK");
		EngineHost.Run(0.2f);
		Assert.Equal(200, PlayerPrefs.GetInt(CFileData.COIN_COUNT, -1));
		// Closing the reward goes back to the shop it covered.
		Assert.True(Shown("ShopWithToolUI"));
		AssertNoScriptErrors();
	}

	[Fact]
	public void OfferScreenRecordsTheScreenBeneath()
	{
		MenuScene.StartAtMain();
		// The offer screen records the screen it was opened from: the main menu here, the shop
		// next, and the level for ActiveLevelOfferTimeUI.
		MenuScene.ClickButton("MainUI", "offertime");
		Assert.True(Shown("OfferTimeUI"));
		Assert.True(DynamicLoadUI.bShowOffertimeUI);
		Assert.Equal(EuEnableUI.enum_ui_main, DynamicLoadUI.euCurShowOffTimeUI);
		MenuScene.ClickButton("OfferTimeUI", "cancel");
		Assert.False(Shown("OfferTimeUI"));
		Assert.False(DynamicLoadUI.bShowOffertimeUI);

		MenuScene.ClickButton("MainUI", "shop");
		EngineHost.Run(MenuScene.ShiftTime);
		MenuScene.ClickButton("ShopWithToolUI", "offertime");
		Assert.Equal(EuEnableUI.enum_ui_shop_tool, DynamicLoadUI.euCurShowOffTimeUI);
		MenuScene.ClickButton("OfferTimeUI", "cancel");

		DynamicLoadUI.instance.ActiveLevelOfferTimeUI();
		Assert.True(DynamicLoadUI.bShowOffertimeUI);
		Assert.Equal(EuEnableUI.enum_ui_level, DynamicLoadUI.euCurShowOffTimeUI);
		DynamicLoadUI.instance.InactiveLevelOfferTimeUI();
		Assert.False(DynamicLoadUI.bShowOffertimeUI);
		AssertNoScriptErrors();
	}

	// Each pair loads its panel once under DynamicLoadUI and toggles it; on a small phone Inactive frees it, except
	// the background panel.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EveryPanelLoadsOnceShowsAndHides(bool smallPhone)
	{
		MenuScene.StartAtTitle();
		DynamicLoadUI ui = DynamicLoadUI.instance;
		ui.bSmallPhone = smallPhone;
		// Only methods declared on DynamicLoadUI itself are taken. Each one named Active plus a
		// suffix is paired with the field obj plus that suffix.
		foreach (MethodInfo active in typeof(DynamicLoadUI).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			if (!active.Name.StartsWith("Active")) continue;
			// Six letters drop "Active". For example, ActiveShopWithToolUI gives ShopWithToolUI,
			// and with it the field objShopWithToolUI.
			string name = active.Name.Substring(6);
			FieldInfo field = typeof(DynamicLoadUI).GetField("obj" + name);
			active.Invoke(ui, null);
			GameObject panel = (GameObject)field.GetValue(ui);
			Assert.True(panel.activeInHierarchy, name);
			Assert.Same(ui.transform, panel.transform.parent);
			Assert.Same(panel, MenuScene.Panel(name));
			MethodInfo inactive = typeof(DynamicLoadUI).GetMethod("Inactive" + name);
			// A panel with no Inactive method is only checked for showing.
			if (inactive == null) continue;
			inactive.Invoke(ui, null);
			// A frame passes before the check, so a panel freed by Inactive counts as destroyed.
			EngineHost.Step();
			// On a large phone every panel is kept. On a small phone only BlackgroundUI is kept.
			bool kept = !smallPhone || name == "BlackgroundUI";
			// A kept panel stays in its field but is inactive. A freed one leaves the field empty
			// and compares equal to null.
			Assert.True(kept ? field.GetValue(ui) == (object)panel && !panel.activeSelf : field.GetValue(ui) == null && panel == null, name);
			active.Invoke(ui, null);
			Assert.True(((GameObject)field.GetValue(ui)).activeInHierarchy, name);
			// The second Active reuses a kept panel and loads a freed one anew.
			Assert.Equal(kept, field.GetValue(ui) == (object)panel);
			// Each panel is left hidden before the next pair is tested.
			inactive.Invoke(ui, null);
			EngineHost.Step();
		}
	}
}
