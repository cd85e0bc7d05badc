/*
 * Runs the power-up shop screen. Buttons under objShopWithToolUiOpParent are found by child name
 * and tagged with a numeric sign, and the base class's touch, click, drag and leave hooks switch
 * on that sign to press text, navigate or start a purchase. Buying checks the balance in
 * gameDataObj, then either sends the player to the coin store or opens the confirm dialog with
 * this screen as its callback; SaveRewardData deducts the price and adds one tool. Static flags on
 * DynamicLoadUI, RewardConfirmUI and ShiftUiWithBackground block input while overlays are open or
 * a transition runs. Leaving waits 0.5 s behind a background overlay and then reactivates the
 * screen named by DynamicLoadUI.euShopPriviourUI.
 */
using UnityEngine;
using System;

public class ShopWithToolUI : UI_Logic,IRewardCallBack{

	/// <summary>
	/// Shared reference that other screens use to reach this shop; Awake sets it.
	/// </summary>
	public static ShopWithToolUI instance;

	private CAudio m_oAudio;

	public GameObject objShopWithToolUiOpParent;
	public GUIText textCoinLessTip;
	
	/// <summary>
	/// Coin amounts granted by BuyCoin, indexed 0 to 5; BuyCoin ignores any index outside this
	/// range.
	/// </summary>
	private int[] arrCoin = {5000,13800,30000,65000,175000,375000};
	/// <summary>
	/// Coin prices of the three tools: index 0 speed boost, 1 shield, 2 auto jump. BuyTool,
	/// SaveRewardData and the confirm dialog labels all use this same index.
	/// </summary>
	public static int[] arrToolPrice = {750,1250,1000};

	public Texture textureSelectOffertime;
	public Texture textureNoSelectOffertime;
	public GameObject oOfferLight;
	public GUIText textOfTime;
	public GUIText textOfCoin;	
	public GUIText textOfHorse;
	public GUIText textOfAddSpeedCount;
	public GUIText textOfShieldCount;
	public GUIText textOfAutoJumpCount;
	
	private ClickButton clickbtnBack;
	private ClickButton clickbtnDailytask;
	private ClickButton clickbtnStore;
	private ClickButton clickbtnCoin;
	private ClickButton clickbtnHorse;
	private ClickButton clickbtnOffertime;
	private ClickButton clickbtnAddSpeed;
	private ClickButton clickbtnShield;
	private ClickButton clickbtnAutoJump;
    
	private ClickButton clickbtnVideoAD;
	/// <summary>
	/// Child named g; it is handed to VideoBtn.Init and destroyed together with the video button
	/// when the platform shows no video button.
	/// </summary>
	private GameObject objVideoLight;

	private CGameData gameDataObj;

	public GUIText textCoin;
	public GUIText textStar;

		
	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		// Destroying a stale copy leaves a newer registered instance in place.
		if (instance == this)
		{
			instance = null;
		}
	}

	void Start ()
	{
		// Cached once; commonClickButton plays every click sound through it.
		m_oAudio = CUIScenceAudio.instance;
		
		Init();

		// RefreshUI and BuyTool read gameDataObj, so it has to be set before RefreshUI below.
		gameDataObj = CGameData.GetInstance();
		
		// When the offer is off, the offer button, its timer text and its light are hidden and
		// destroyed, and both references are nulled, so every later null check skips offer
		// handling. RefreshUI repeats this for when the flag changes later.
		if(CFileData.bShowOfferTime == false && clickbtnOffertime != null)
		{
			// 设置ui 按钮不可见
			clickbtnOffertime.gameObject.SetActiveRecursively(false);
			textOfTime.text = string.Empty;
			textOfTime.gameObject.active = false;
			Destroy(clickbtnOffertime.gameObject);
			clickbtnOffertime = null;
			
			oOfferLight.active = false;
			Destroy(oOfferLight);
			oOfferLight = null;
		}
		RefreshUI();
	}

	void Update ()
	{
        // While the offer, reward confirmation or video overlay is open, the timer, the escape key
        // and back handling all pause.
        if (DynamicLoadUI.bShowOffertimeUI || RewardConfirmUI.bWaitClaimReward||DynamicLoadUI.bShowVideoADUI)
        {
            return;
        }

		if(CFileData.bShowOfferTime)
		{
			// The timer text is rebuilt every frame from CheckOfferTime.
			textOfTime.text = CFileData.CheckOfferTime();
		}
		
		if(UiOfferTime.bCancel && clickbtnOffertime!=null)
		{
			UiOfferTime.bCancel = false;
		}
		
		// The Android escape key takes the same route as the back button.
		if(InputAndroidEscape())
		{
            DealBack();
		}
	}

    private void DealBack()
    {
        // Plays the offer button's slide-up animations before leaving; this is skipped once that
        // button has been destroyed.
        if (clickbtnOffertime != null)
        {
            clickbtnOffertime.animation.Play("OfferTimeUpUI");
            textOfTime.animation.Play("OfferTimeUpText");
            oOfferLight.active = false;
        }
        // The screen switch itself happens in BackTOPriviousUi, invoked by name after the
        // transition delay.
        ShiftUI("BackTOPriviousUi");
    }


	public void RefreshCoinCount()
	{
		textCoin.text = gameDataObj.ShowCoin();
	}

	public void RefreshUI()
	{
		RefreshCoinCount();
		
		textStar.text = gameDataObj.ShowStar();
		
		// Counts come straight from CFileData, so a refresh after any purchase shows the new
		// totals, e.g. "OWN: 3".
		textOfAddSpeedCount.text = "OWN: " + CFileData.iToolAddSpeedCount;
		textOfAutoJumpCount.text = "OWN: " + CFileData.iToolAutoJumpCount;
		textOfShieldCount.text = "OWN: " + CFileData.iToolShieldCount;
		
		if(CFileData.bShowOfferTime == false && clickbtnOffertime != null)
		{
			// 设置ui 按钮不可见
			clickbtnOffertime.gameObject.SetActiveRecursively(false);
			textOfTime.text = string.Empty;
			textOfTime.gameObject.active = false;
			Destroy(clickbtnOffertime.gameObject);
			clickbtnOffertime = null;
			
			oOfferLight.active = false;
			Destroy(oOfferLight);
			oOfferLight = null;
		}
		
		// The stable horse sound stays off while the shop is shown; BackTOPriviousUi turns it back
		// on.
		horseAnimationInStable.bPlaySound = false;
		
	}
	
	/// <summary>
	/// Runs one second after the offer button is set up, through Invoke.
	/// </summary>
	private void ResetClickbtnOfferTime()
	{
		if(clickbtnOffertime != null)
		{
			clickbtnOffertime.ResetRect();
		}
	}

	/// <summary>
	/// Matches each direct child by exact name, adds a ClickButton and assigns the sign the
	/// handlers switch on: 120 back, 121 store, 122 daily task, 123 coin, 124 horse, 125 offer, 132
	/// to 134 the three tools, 1000 video ad. Children with any other name are ignored.
	/// </summary>
	public override void findTransform()
	{
        string strBack = "back";
        string strDailytask = "dailytask";
        string strStore = "store";
        string strCoin = "coin";
        string strHorse = "horse";
        string strOfferTime = "offertime";
        string strToolAddSpeed = "toolAddSpeed";
        string strToolShield = "toolShield";
        string strToolAutoJump = "toolAutoJump";


        foreach (Transform childTransform in objShopWithToolUiOpParent.GetComponent<Transform>())
        {
            if (strBack.Equals(childTransform.gameObject.name))
            {
                clickbtnBack = childTransform.gameObject.AddComponent<ClickButton>();
                clickbtnBack.m_iSign = 120;
                commonClickSet(clickbtnBack);
            }
            else if (strDailytask.Equals(childTransform.gameObject.name))
            {
                clickbtnDailytask = childTransform.gameObject.AddComponent<ClickButton>();
                clickbtnDailytask.m_iSign = 122;
                commonClickSet(clickbtnDailytask);
            }
            else if (strStore.Equals(childTransform.gameObject.name))
            {
                clickbtnStore = childTransform.gameObject.AddComponent<ClickButton>();
                clickbtnStore.m_iSign = 121;
                commonClickSet(clickbtnStore);
            }
            else if (strCoin.Equals(childTransform.gameObject.name))
            {
                clickbtnCoin = childTransform.gameObject.AddComponent<ClickButton>();
                clickbtnCoin.m_iSign = 123;
                commonClickSet(clickbtnCoin);
            }
            else if (strHorse.Equals(childTransform.gameObject.name))
            {
                clickbtnHorse = childTransform.gameObject.AddComponent<ClickButton>();
                clickbtnHorse.m_iSign = 124;
                commonClickSet(clickbtnHorse);
            }
            else if (strOfferTime.Equals(childTransform.gameObject.name))
            {
                clickbtnOffertime = childTransform.gameObject.AddComponent<ClickButton>();
                clickbtnOffertime.m_iSign = 125;
                commonClickSet(clickbtnOffertime);
                
                Invoke("ResetClickbtnOfferTime", 1f);
            }
            else if (strToolAddSpeed.Equals(childTransform.gameObject.name))
            {
                clickbtnAddSpeed = childTransform.gameObject.AddComponent<ClickButton>();
                clickbtnAddSpeed.m_iSign = UI_Sign.SHOP_WITH_TOOL_UI_ADDSPEED;
                commonClickSet(clickbtnAddSpeed);
            }
            else if (strToolShield.Equals(childTransform.gameObject.name))
            {
                clickbtnShield = childTransform.gameObject.AddComponent<ClickButton>();
                clickbtnShield.m_iSign = UI_Sign.SHOP_WITH_TOOL_UI_SHIELD;
                commonClickSet(clickbtnShield);
            }
            else if (strToolAutoJump.Equals(childTransform.gameObject.name))
            {
                clickbtnAutoJump = childTransform.gameObject.AddComponent<ClickButton>();
                clickbtnAutoJump.m_iSign = UI_Sign.SHOP_WITH_TOOL_UI_AUTOJUMP;
                commonClickSet(clickbtnAutoJump);
            }
            else if ("videoad".Equals(childTransform.gameObject.name))
            {
                clickbtnVideoAD = childTransform.gameObject.AddComponent<ClickButton>();
                clickbtnVideoAD.m_iSign = UI_Sign.VIDEO_AD;
                commonClickSet(clickbtnVideoAD);
            }
        }
		
		
		
		// The video button is initialised with objVideoLight and its status refreshed before
		// the platform check, which may then destroy both.
		objVideoLight = objShopWithToolUiOpParent.transform.FindChild("g").gameObject;
		clickbtnVideoAD.GetComponent<VideoBtn>().Init(objVideoLight);
		
		RefreshVideoBtnStatus();
		
		if (!Platform.IsShowVideoBtn())
		{
            objVideoLight.SetActiveRecursively(false);
			Destroy(objVideoLight);
			clickbtnVideoAD.gameObject.SetActiveRecursively(false);
			Destroy(clickbtnVideoAD.gameObject);
		}
	}
	
	/// <summary>
	/// Does nothing when no video button was found.
	/// </summary>
	public void RefreshVideoBtnStatus()
	{
		if (clickbtnVideoAD != null)
		{
			clickbtnVideoAD.GetComponent<VideoBtn>().RefreshBunStatus();
		}
	}
	
	private void commonClickSet(ClickButton btn)
	{
		commonClickBtnDelegateSet(btn);
	}

	/// <summary>
	/// Returning false rejects the press. Every button is blocked while a transition locks the UI
	/// or an overlay is up. The video button is accepted only when an ad is ready. Coin, horse and
	/// offer buttons show their pressed text here, and commonLeaveButton restores it.
	/// </summary>
	public override bool commonTouchButton(BaseButton baseObj)
	{
        if (ShiftUiWithBackground.g_bLockUI || DynamicLoadUI.bShowOffertimeUI||RewardConfirmUI.bWaitClaimReward||DynamicLoadUI.bShowVideoADUI)
        {
            return false;
        }

		switch(baseObj.m_iSign)
		{
        case UI_Sign.VIDEO_AD:
            return Platform.g_bAdIsReady;
		case 120:
			break;
		case 121:
			break;
		case 122:
			break;
		case 123:
            ButtonUpDownState.DownStateOfText(textOfCoin);
			break;
		case 124:
            ButtonUpDownState.DownStateOfText(textOfHorse);
			break;
		case 125:
			// The offer button swaps to its selected texture on press; commonLeaveButton swaps it
			// back.
			clickbtnOffertime.guiTexture.texture = textureSelectOffertime;
            ButtonUpDownState.DownStateOfText(textOfTime);
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_ADDSPEED:
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_SHIELD:
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_AUTOJUMP:
			break;
		}

		return true;
	}

	public override void commonDragButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		case 120:
			break;
		case 121:
			break;
		case 122:
			break;
		case 123:
			break;
		case 124:
			break;
		case 125:
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_ADDSPEED:
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_SHIELD:
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_AUTOJUMP:
			break;
		}
	}

	void ShiftToCoinUI()
	{
		if (ShopWithDollarUi.instance != null)
        {
			ShopWithDollarUi.instance.RefreshUI();
        }
		DynamicLoadUI.instance.ActiveShopWithDollarUI();
		DynamicLoadUI.instance.InactiveShopWithToolUI();
	}
	
	
	
	/// <summary>
	/// Signs 126 to 131 play the wood sound and every other sign plays the stone sound;
	/// findTransform assigns none of 126 to 131 on this screen.
	/// </summary>
	public override void commonClickButton(BaseButton baseObj)
	{
		if(baseObj.m_iSign>=126 && baseObj.m_iSign<=131)
		{
			m_oAudio.PlaySound(EuAudioType.enum_type_btn_wood);
		}
		else
		{
			m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
		}
		
		switch(baseObj.m_iSign)
		{
        case UI_Sign.VIDEO_AD:
            // Ad readiness is checked again at click time. The enum records this shop as the
            // screen beneath the video overlay.
            if (Platform.g_bAdIsReady)
            {
                Platform.PlayAd();
                DynamicLoadUI.euBelowVideoAdUI = EuEnableUI.enum_ui_shop_tool;
            }
            break;
		case 120:
			DealBack();
			break;
		case 121:
			// The store and coin buttons both open the coin store after 0.1 s.
			Invoke("ShiftToCoinUI", 0.1f);
			break;
		case 122:
			break;
		case 123:
			Invoke("ShiftToCoinUI", 0.1f);
			break;
		case 124:
			break;
		case 125:
			// This flag tells the offer screen it was opened from this shop.
			UiOfferTime.bFromShopUI = true;
			DynamicLoadUI.instance.ActiveOfferTimeUI();
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_ADDSPEED:
			// The tool index passed here follows the arrToolPrice order.
			BuyTool(0);
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_SHIELD:
			BuyTool(1);
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_AUTOJUMP:
			BuyTool(2);
			break;
		}
	}
	
	void DisableCoinLessObj()
	{
		textCoinLessTip.text = string.Empty;
	}
	
	
	/// <summary>
	/// Callback used by the confirm dialog. It subtracts the tool's price by passing a negative
	/// amount to SetCoinCount, adds one of that tool, logs the purchase with a 1-based index and
	/// refreshes the screen. For index 1 the balance drops by 1250 and the shield count rises by
	/// one. The balance check is made in BuyTool, not here.
	/// </summary>
	public void SaveRewardData(int index)
    {
        CFileData.SetCoinCount(-arrToolPrice[index]);
        switch (index)
        {
        case 0:
            CFileData.SetAddSpeedCount(1);
            break;
        case 1:
            CFileData.SetShieldCount(1);
            break;
        case 2:
            CFileData.SetAutoJumpCount(1);
            break;
        }
        Platform.flurryEvent_BuyTool(index + 1);
        RefreshUI();
    }

	private void BuyTool(int index)
	{
		// With too few coins, e.g. 900 against the 1000 auto jump price, the coin store replaces
		// this screen and a tip is shown until DisableCoinLessObj clears it 2 s later.
		if (gameDataObj.iTotalCoinCount < arrToolPrice[index])
		{
			if (ShopWithDollarUi.instance != null)
            {
				ShopWithDollarUi.instance.RefreshUI();
			}
			DynamicLoadUI.instance.ActiveShopWithDollarUI();
			DynamicLoadUI.instance.InactiveShopWithToolUI();
			textCoinLessTip.text = "you need more golds !";
			Invoke("DisableCoinLessObj",2f);
			return;
		}

        // While bWaitClaimReward is set, this screen's Update and touch handling stay idle.
        DynamicLoadUI.instance.ActiveBuyToolConfirmUI();
        RewardConfirmUI.bWaitClaimReward = true;

        if (DynamicLoadUI.instance != null)
        {
            SetConfirmUIContent(index);
        }
	}

    private void SetConfirmUIContent(int index)
    {
        if (DynamicLoadUI.instance.objBuyToolConfirmUI != null)
        {
            // Labels follow the arrToolPrice order.
            string[] coinCounts = { "add speed : x1", "shield : x1", "auto jump : x1" };

            DynamicLoadUI.instance.objBuyToolConfirmUI.GetComponent<BuyToolConfirmUI>().SetRewardContent(coinCounts[index],arrToolPrice[index], index, this);
        }
    }

	/// <summary>
	/// Adds arrCoin[index] coins and shows the new total from CFileData.
	/// </summary>
	private void BuyCoin(int index)
	{
		if (index < 0 || index >= arrCoin.Length)
		{
			return;
		}
		
		m_oAudio.PlaySound(EuAudioType.enum_type_gain_coin);
        CFileData.SetCoinCount(arrCoin[index]);
		
		textCoin.text = CFileData.coinCount.ToString();
	}

	/// <summary>
	/// Restores the text and texture states that commonTouchButton set on press.
	/// </summary>
	public override void commonLeaveButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		case 120:
			break;
		case 121:
			break;
		case 122:
			break;
		case 123:
            ButtonUpDownState.UpStateOfText(textOfCoin);
			break;
		case 124:
            ButtonUpDownState.UpStateOfText(textOfHorse);
			break;
		case 125:
            ButtonUpDownState.UpStateOfText(textOfTime);
			clickbtnOffertime.guiTexture.texture = textureNoSelectOffertime;
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_ADDSPEED:
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_SHIELD:
			break;
		case UI_Sign.SHOP_WITH_TOOL_UI_AUTOJUMP:
			break;
		}
	}

	
	/// <summary>
	/// Runs only while g_bEnableShift allows it, then clears that flag, so repeated back presses
	/// start just one transition. The named method runs 0.5 s later behind the background overlay,
	/// and g_bLockUI blocks touches meanwhile.
	/// </summary>
	void ShiftUI(string strFunctionName)
	{
        if (ShiftUiWithBackground.g_bEnableShift)
		{
            ShiftUiWithBackground.fStartTime = Time.time;
            ShiftUiWithBackground.g_bLockUI = true;
			DynamicLoadUI.instance.ActiveBlackgroundUI();
			Invoke(strFunctionName, 0.5f);
            ShiftUiWithBackground.g_bEnableShift = false;
		}
	}

	/// <summary>
	/// Hides this shop, turns the stable horse sound back on and reactivates the screen recorded in
	/// euShopPriviourUI, first setting that screen's refresh flag where it has one. Any unlisted
	/// value falls back to the main screen.
	/// </summary>
	void BackTOPriviousUi()
	{
		horseAnimationInStable.bPlaySound = true;
		DynamicLoadUI.instance.InactiveShopWithToolUI();
		
		switch(DynamicLoadUI.euShopPriviourUI)
		{
		case EuEnableUI.enum_ui_main:
			UiMain.bRefreshData = true;
			DynamicLoadUI.instance.ActiveMainUI();
			ShiftHorseOp.GetInstance().SetOpenDoorFlag();
			break;
		case EuEnableUI.enum_ui_level:
			ChooseLevel.bRefreshSmallLevel = true;
			DynamicLoadUI.instance.ActiveLevelUI();
			break;
		case EuEnableUI.enum_ui_level_info:
			DynamicLoadUI.instance.ActiveLevelInfoUI();
			break;
		case EuEnableUI.enum_ui_horse_select:
			DynamicLoadUI.instance.ActiveHorseSelectUI();
			break;
		case EuEnableUI.enum_ui_update_horse:
			UpdateHorse.bShow = true;
			DynamicLoadUI.instance.ActiveUpdateHorseUI();
			break;
		// Coming from the offer screen, both the offer screen and the update-horse screen are
		// reactivated.
		case EuEnableUI.enum_ui_offtime:
			DynamicLoadUI.instance.ActiveOfferTimeUI();
			DynamicLoadUI.instance.ActiveUpdateHorseUI();
			break;
		default:
			UiMain.bRefreshData = true;
			DynamicLoadUI.instance.ActiveMainUI();
			break;
		}
    }
}
