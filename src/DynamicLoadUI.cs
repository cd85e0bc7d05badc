/*
 * The menu scene's (StartScence) panel manager, the twin of GamingScenceUIMgr. Each panel is loaded
 * from Resources ("UI/<Name>") on its first Active call, named and parented under this object, then
 * switched on; the Inactive call switches it off and, on small phones, frees it (never the background
 * panel, whose transform ShiftHorseOp keeps). The static flags tell the screens beneath when the offer
 * or video-reward panel is up, and which screen opened a shop, the offer or the video reward.
 */
using UnityEngine;

/// <summary>
/// Each panel field doubles as the inspector slot and the load cache: null means not loaded yet, or
/// destroyed by Hide on a small phone, and non-null means loaded, active or not. bSmallPhone is not
/// declared here; Awake sets it and Hide reads it.
/// </summary>
public class DynamicLoadUI : CommonLoadUI {

	public static DynamicLoadUI instance;				//赛场中为空,确认框改用GamingScenceUIMgr
	/// <summary>
	/// These statics keep their values when a scene loads, so a screen can still read which panel
	/// opened the shop after the menu is rebuilt.
	/// </summary>
	public static EuEnableUI euShopPriviourUI;			//打开商城的界面,返回时回到它
	public static EuEnableUI euBelowVideoAdUI;			//视频奖励界面下面的界面
	public static EuEnableUI euCurShowOffTimeUI;		//优惠界面下面的界面
	public static bool bShowOffertimeUI = false;		//优惠界面是否显示
	public static bool bShowVideoADUI = false;			//视频奖励界面是否显示

	public Texture textureGrayStar;
	public Texture textureLightStar;
	public Texture textureLightVideoAdBtn;
	public Texture textureBrayVideoAdBtn;

	public GameObject objTitleUI;
	public GameObject objBlackgroundUI;
	public GameObject objJumpLookAtStable;
	public GameObject objMainUI;
	public GameObject objLevelUI;
	public GameObject objLevelInfoUI;
	public GameObject objHorseSelectUI;
	public GameObject objUpdateHorseUI;
	public GameObject objShopWithDollarUI;
	public GameObject objShopWithToolUI;
	public GameObject objOfferTimeUI;
	public GameObject objLevelOfferTimeUI;
	public GameObject objDailyTaskUI;
	public GameObject objDailyTaskWakeUI;
	public GameObject objFirstWonRewardUI;
	public GameObject objStepRewardUI;
	public GameObject objTutorialEquipUpUI;
	public GameObject objCenterUI;
	public GameObject objCreditsUI;
	public GameObject objExitUI;
	public GameObject objDailyLoginUI;
	public GameObject objDailyBonusAwakeUI;
	public GameObject objDailyBonusNotConnectInternetAwakeUI;
	public GameObject objMoreGameAwakeUI;
	public GameObject objVideoRewardUI;

	void Awake()
	{
		instance = this;
		// Read only once, in Awake; a later change to CFileData.euPhoneConfiguration does not
		// change how Hide behaves until this object wakes again.
		bSmallPhone = (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone);
	}

	void OnDestroy()
	{
		// Only the manager that is still registered clears the static, so a newer instance that
		// has already run Awake keeps its reference.
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// 第一次用时从Resources加载并挂到本物体下,然后显示。
	/// 返回后才赋给字段:加载的界面可能在Awake里再调用本类(UiCenter, HorseSelectUI)。
	/// </summary>
	private GameObject Show(GameObject obj, string strName)
	{
		// Example: on a small phone, InactiveMainUI turns objMainUI into null, so the next
		// ActiveMainUI loads "UI/MainUI" again instead of reactivating a cached copy.
		if (obj == null)
		{
			// strName must match a prefab under a Resources/UI folder; the loaded asset is the
			// template, and the scene gets a fresh copy of it.
			obj = Instantiate(Resources.Load("UI/" + strName, typeof(GameObject))) as GameObject;
			// Instantiate names the copy with a "(Clone)" suffix; renaming it makes the object's
			// name equal to strName.
			obj.name = strName;
			// Parenting under the manager keeps every loaded panel in its hierarchy, so the panels
			// are destroyed along with the manager.
			obj.transform.parent = transform;
		}
		// Reached on both paths, so reopening a cached panel also switches its children back on,
		// including any that the panel turned off itself.
		obj.SetActiveRecursively(true);
		// The caller must store this result back into its field; the one-line Active/Inactive
		// methods below each do that.
		return obj;
	}

	/// <summary>
	/// 隐藏界面;小屏手机上摧毁它(bKeep时保留)
	/// </summary>
	private GameObject Hide(GameObject obj, bool bKeep = false)
	{
		if (obj != null)
		{
			// The panel is always switched off first; on a larger phone it stays cached, so the
			// next Show only reactivates it.
			obj.SetActiveRecursively(false);
			if (bSmallPhone && !bKeep)
			{
				// Unity's Destroy takes effect at the end of the frame, but returning null clears
				// the caller's field at once, so a later Show loads a new copy.
				Destroy(obj);
				// This frees assets, such as textures, that only the destroyed panel referenced.
				Resources.UnloadUnusedAssets();
				return null;
			}
		}
		// A null panel is returned unchanged, so hiding a panel that was never opened does
		// nothing.
		return obj;
	}

	public void ActiveTitleUI() { objTitleUI = Show(objTitleUI, "TitleUI"); }
	public void InactiveTitleUI() { objTitleUI = Hide(objTitleUI); }
	public void ActiveBlackgroundUI() { objBlackgroundUI = Show(objBlackgroundUI, "BlackgroundUI"); }
	/// <summary>
	/// bKeep is true only here, so on a small phone every other panel is destroyed when hidden.
	/// </summary>
	public void InactiveBlackgroundUI() { objBlackgroundUI = Hide(objBlackgroundUI, true); }
	public void ActiveJumpLookAtStable() { objJumpLookAtStable = Show(objJumpLookAtStable, "JumpLookAtStable"); }
	public void InactiveJumpLookAtStable() { objJumpLookAtStable = Hide(objJumpLookAtStable); }
	public void ActiveMainUI() { objMainUI = Show(objMainUI, "MainUI"); }
	public void InactiveMainUI() { objMainUI = Hide(objMainUI); }
	public void ActiveLevelUI() { objLevelUI = Show(objLevelUI, "LevelUI"); }
	public void InactiveLevelUI() { objLevelUI = Hide(objLevelUI); }
	public void ActiveLevelInfoUI() { objLevelInfoUI = Show(objLevelInfoUI, "LevelInfoUI"); }
	public void InactiveLevelInfoUI() { objLevelInfoUI = Hide(objLevelInfoUI); }
	public void ActiveHorseSelectUI() { objHorseSelectUI = Show(objHorseSelectUI, "HorseSelectUI"); }
	public void InactiveHorseSelectUI() { objHorseSelectUI = Hide(objHorseSelectUI); }
	public void ActiveUpdateHorseUI() { objUpdateHorseUI = Show(objUpdateHorseUI, "UpdateHorseUI"); }
	public void InactiveUpdateHorseUI() { objUpdateHorseUI = Hide(objUpdateHorseUI); }
	public void ActiveShopWithDollarUI() { objShopWithDollarUI = Show(objShopWithDollarUI, "ShopWithDollarUI"); }
	public void InactiveShopWithDollarUI() { objShopWithDollarUI = Hide(objShopWithDollarUI); }
	public void ActiveShopWithToolUI() { objShopWithToolUI = Show(objShopWithToolUI, "ShopWithToolUI"); }
	public void InactiveShopWithToolUI() { objShopWithToolUI = Hide(objShopWithToolUI); }
	public void ActiveDailyTaskUI() { objDailyTaskUI = Show(objDailyTaskUI, "DailyTaskUI"); }
	public void InactiveDailyTaskUI() { objDailyTaskUI = Hide(objDailyTaskUI); }
	public void ActiveDailyTaskWakeUI() { objDailyTaskWakeUI = Show(objDailyTaskWakeUI, "DailyTaskWakeUI"); }
	public void InactiveDailyTaskWakeUI() { objDailyTaskWakeUI = Hide(objDailyTaskWakeUI); }
	public void ActiveFirstWonRewardUI() { objFirstWonRewardUI = Show(objFirstWonRewardUI, "FirstWonRewardUI"); }
	public void InactiveFirstWonRewardUI() { objFirstWonRewardUI = Hide(objFirstWonRewardUI); }
	public void ActiveStepRewardUI() { objStepRewardUI = Show(objStepRewardUI, "StepRewardUI"); }
	public void ActiveTutorialEquipUpUI() { objTutorialEquipUpUI = Show(objTutorialEquipUpUI, "TutorialEquipUpUI"); }
	public void InactiveTutorialEquipUpUI() { objTutorialEquipUpUI = Hide(objTutorialEquipUpUI); }
	public void ActiveCenterUI() { objCenterUI = Show(objCenterUI, "CenterUI"); }
	public void InactiveCenterUI() { objCenterUI = Hide(objCenterUI); }
	public void ActiveCreditsUI() { objCreditsUI = Show(objCreditsUI, "CreditsUI"); }
	public void InactiveCreditsUI() { objCreditsUI = Hide(objCreditsUI); }
	public void ActiveExitUI() { objExitUI = Show(objExitUI, "ExitUI"); }
	public void InactiveExitUI() { objExitUI = Hide(objExitUI); }
	public void ActiveDailyLoginUI() { objDailyLoginUI = Show(objDailyLoginUI, "DailyLoginUI"); }
	public void InactiveDailyLoginUI() { objDailyLoginUI = Hide(objDailyLoginUI); }
	public void ActiveDailyBonusAwakeUI() { objDailyBonusAwakeUI = Show(objDailyBonusAwakeUI, "DailyBonusAwakeUI"); }
	public void InactiveDailyBonusAwakeUI() { objDailyBonusAwakeUI = Hide(objDailyBonusAwakeUI); }
	public void ActiveDailyBonusNotConnectInternetAwakeUI() { objDailyBonusNotConnectInternetAwakeUI = Show(objDailyBonusNotConnectInternetAwakeUI, "DailyBonusNotConnectInternetAwakeUI"); }
	public void InactiveDailyBonusNotConnectInternetAwakeUI() { objDailyBonusNotConnectInternetAwakeUI = Hide(objDailyBonusNotConnectInternetAwakeUI); }
	public void ActiveMoreGameAwakeUI() { objMoreGameAwakeUI = Show(objMoreGameAwakeUI, "MoreGameAwakeUI"); }
	public void InactiveMoreGameAwakeUI() { objMoreGameAwakeUI = Hide(objMoreGameAwakeUI); }

	// 优惠界面:记下它盖住的界面(主界面或打开它的商城)
	public void ActiveOfferTimeUI()
	{
		// The flag is set before Show, so the offer panel's own Awake already sees it as up when
		// the panel is loaded for the first time.
		bShowOffertimeUI = true;
		// Example: bFromShopUI is true but objShopWithToolUI is null (never opened, or destroyed
		// on a small phone), so the screen beneath is taken to be the dollar shop.
		if (!UiOfferTime.bFromShopUI)
			euCurShowOffTimeUI = EuEnableUI.enum_ui_main;
		else if (objShopWithToolUI != null && objShopWithToolUI.active)
			euCurShowOffTimeUI = EuEnableUI.enum_ui_shop_tool;
		else
			euCurShowOffTimeUI = EuEnableUI.enum_ui_shop_dollar;
		objOfferTimeUI = Show(objOfferTimeUI, "OfferTimeUI");
	}
	public void InactiveOfferTimeUI() { bShowOffertimeUI = false; objOfferTimeUI = Hide(objOfferTimeUI); }
	/// <summary>
	/// This shares bShowOffertimeUI and euCurShowOffTimeUI with the main offer panel, so the flags
	/// track only whichever offer panel was opened last.
	/// </summary>
	public void ActiveLevelOfferTimeUI() { bShowOffertimeUI = true; euCurShowOffTimeUI = EuEnableUI.enum_ui_level; objLevelOfferTimeUI = Show(objLevelOfferTimeUI, "LevelOfferTimeUI"); }
	public void InactiveLevelOfferTimeUI() { bShowOffertimeUI = false; objLevelOfferTimeUI = Hide(objLevelOfferTimeUI); }

	// 看完视频广告后的奖励界面(Platform.PlayAd调用)
	public void ActiveVideoRewardUI() { bShowVideoADUI = true; objVideoRewardUI = Show(objVideoRewardUI, "VideoRewardUI"); }
	/// <summary>
	/// The flag is cleared before the panel is hidden or destroyed.
	/// </summary>
	public void InactiveVideoRewardUI() { bShowVideoADUI = false; objVideoRewardUI = Hide(objVideoRewardUI); }
}
