/*
 * Drives an offer panel selling the third horse (index 2 of PlayerHorseData) for half its listed
 * price; it closes itself through DynamicLoadUI's offer slot. Update keeps the offer time text
 * current and treats the escape key as cancel. On pay, an owned horse only shows a message. A coin
 * shortfall swaps screens toward the dollar shop, chosen by DynamicLoadUI.euCurShowOffTimeUI.
 * Enough coins unlock the horse, reorder the stable, raise refresh flags and close the panel.
 */
using UnityEngine;

public class UiOfferTime : UI_Logic
{
	public GameObject objCurOpUiParnet;//如我的WorldUI等
	public GUIText textPay;
	public GUIText textErrorRemark;
	public GUIText textOfferTime;
	/// <summary>
	/// Set true whenever this panel closes itself, by cancel, escape or a successful purchase, and
	/// never reset here.
	/// </summary>
	public static bool bCancel = false;//判断是否点击是点击了Cancel

	ClickButton clickbtnCancel;
	ClickButton clickbtnPay;
	
	//从商城界面Show的OfferTime界面
	public static bool bFromShopUI = false;
	
	/// <summary>
	/// Raised after an unlock for other code to consume; never cleared in this class.
	/// </summary>
	public static bool bWrapHorseData = false;
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	public override void findTransform(){
		string  strCCancel = "cancel",
				strCPay    = "pay";
		
		// GetComponentInChildren<Transform> returns the parent's own Transform, and enumerating a
		// Transform walks its direct children, so deeper objects named cancel or pay are ignored.
		foreach(Transform lc in objCurOpUiParnet.GetComponentInChildren<Transform>())
		 {  
		    if(strCCancel.Equals(lc.gameObject.name))
			{
				clickbtnCancel = lc.gameObject.AddComponent<ClickButton>();
			    clickbtnCancel.m_iSign = (int)EnumBtnSign.enum_shopCancel;
			    CommonClickSet(clickbtnCancel);
			}
			else if(strCPay.Equals(lc.gameObject.name))
			{
				clickbtnPay = lc.gameObject.AddComponent<ClickButton>();
			    clickbtnPay.m_iSign = (int)EnumBtnSign.enum_shopPay;
			    CommonClickSet(clickbtnPay);
			}
		  }
	}
	
	//统一设置物体的响应函数
	void CommonClickSet(ClickButton obj)
	{
		commonClickBtnDelegateSet(obj);
	}
	
	public override bool commonTouchButton (BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
			case (int)EnumBtnSign.enum_shopCancel: 
			       break;
			case (int)EnumBtnSign.enum_shopPay:
			       ButtonUpDownState.DownStateOfText(textPay);
			       break;
		}
	    return true;
	}
	
	public override void commonDragButton(BaseButton baseObj)
	{
	    switch(baseObj.m_iSign)
		{
		case (int)EnumBtnSign.enum_shopCancel:   //Cancel
		     break;
		case (int)EnumBtnSign.enum_shopPay:  //Pay
		     break;
		}
	}
	
	void Update()
	{
		// Updated each frame so the remaining time shown stays live.
		textOfferTime.text = CFileData.OfferTime();
		
		if (InputAndroidEscape())
		{
			OnDealCancel();
			return;
		}
	}
	
	void OnDealCancel()
	{
		DynamicLoadUI.instance.InactiveOfferTimeUI();
		
		bCancel = true;
	}
	
	public override void commonClickButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		    case (int)EnumBtnSign.enum_shopCancel:   //Cancel
			     OnDealCancel();
			     break;
			
			case (int)EnumBtnSign.enum_shopPay:  //Pay
			     //1、判断是否已经购买第三匹马
			     if(CFileData.bUnlockThirdHorse == true)
				 {
				     textErrorRemark.text = "you already have this horse !";
					 Invoke("ResetErrorRemark", 2.0f);
					 return;
				 }
			     //3、金币比例达不到解锁马的金币数,Pay不成功   
			     if(CGameData.GetInstance().iTotalCoinCount < PlayerHorseData.arrHorseInformation[2].iPrice * 0.5f)
				 {					 
					 // Coins are compared with half the price as float. For example, iPrice 999
					 // gives a bar of 499.5, so 499 coins land here and 500 coins go on to unlock.
					 switch(DynamicLoadUI.euCurShowOffTimeUI)
					 {
						 //如果是主界面
					    case EuEnableUI.enum_ui_main: 
							 // From the main screen, the main and offer UIs are hidden and main is
							 // stored as the shop's return screen.
							 DynamicLoadUI.instance.InactiveMainUI();
							 DynamicLoadUI.instance.InactiveOfferTimeUI();
							 DynamicLoadUI.euShopPriviourUI = EuEnableUI.enum_ui_main;
							 DynamicLoadUI.instance.ActiveShopWithDollarUI();
							 break;
						//如果是shop商城里面的ShopWithDollarUi界面
					    case EuEnableUI.enum_ui_shop_dollar: 
							 // On the dollar shop, the screen stays put: a fixed message is shown
							 // and the offer panel closes.
							 textErrorRemark.text = "your coins are less than 7750";
							 DynamicLoadUI.instance.InactiveOfferTimeUI();
							 break;
						//如果是shop商城里面的ShopWithToolUI界面
					    case EuEnableUI.enum_ui_shop_tool: 
							 DynamicLoadUI.instance.InactiveOfferTimeUI();
						     DynamicLoadUI.instance.InactiveShopWithToolUI();
							 DynamicLoadUI.instance.ActiveShopWithDollarUI();
							 break;
                         //如果是从LevelUI进去的LevelOfferTimeUI界面
					    case EuEnableUI.enum_ui_level:
							 // The level case hides the level offer and level UIs rather than this
							 // panel's own offer slot, then opens the dollar shop.
							 DynamicLoadUI.euShopPriviourUI = EuEnableUI.enum_ui_level;
							 DynamicLoadUI.instance.InactiveLevelOfferTimeUI();
							 DynamicLoadUI.instance.InactiveLevelUI();
							 DynamicLoadUI.instance.ActiveShopWithDollarUI();
							 break;
					 }
				 }
				 //3、金币比例达到要求，pay成功
				 else
				 {
				     //1、本地化存储
					 CFileData.SetUnlockThirdHorse();
					 
					 //2、解锁信息本地存储
					 CGameData.GetInstance().unlockHorseComplete(2, (int)(PlayerHorseData.arrHorseInformation[2].iPrice * 0.5f));
					 
					 //3、把解锁的马放到栅栏第一的位置
					 CloneHorseInStable.instance.MoveUnlockHorseDataToTop();
					 // This flag and UiMain.bResetData are only set here; reading and clearing
					 // them is left to other code.
					 bWrapHorseData = true;
					 
					 //4、 解锁了第3匹马之后，对于本身在主界面，设置主界面马的该有的显示属性
					 UiMain.bResetData = true;
					 
					 //5、刷新对于界面
					 switch(DynamicLoadUI.euCurShowOffTimeUI)
					 {
					    // Only the screen named by euCurShowOffTimeUI is refreshed; the shop
					    // instances are null-checked, and the main screen refreshes by flag.
					    case EuEnableUI.enum_ui_shop_dollar: 
						     if((ShopWithDollarUi.instance) != null)
							     ShopWithDollarUi.instance.RefreshUI();
					     	 break;
					     
					    case EuEnableUI.enum_ui_shop_tool:
						     if((ShopWithToolUI.instance) != null)
							     ShopWithToolUI.instance.RefreshUI();
						     break;
						
						case EuEnableUI.enum_ui_main:
						     UiMain.bRefreshData = true;
						     break;
						 
						default:
							 break;
					 }
					 
					 // Closing sets bCancel as well, so callers cannot tell a purchase from a
					 // cancel by that flag alone.
					 DynamicLoadUI.instance.InactiveOfferTimeUI();
					 bCancel = true;
				 }
				 
				 // Clears the message after two seconds, in both the shortfall and the success
				 // case.
				 Invoke("ResetErrorRemark", 2.0f);
			     break;
		}
	}
	
	//重置remark内容
	void ResetErrorRemark()
	{
		// Runs through Invoke two seconds after a pay attempt and writes to textErrorRemark
		// directly.
		textErrorRemark.text = string.Empty;
	}
	
	public override void commonLeaveButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		    case (int)EnumBtnSign.enum_shopCancel:  
			     break;
			
			case (int)EnumBtnSign.enum_shopPay:  //Pay
			     // Returns the pay label to the look it had before commonTouchButton pressed it.
			     ButtonUpDownState.UpStateOfText(textPay);
			     break;
		}
	}
}
