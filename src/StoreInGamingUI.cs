/*
 * Runs the in-race tool shop, where the player spends coins on speed, shield and auto-jump tools
 * or leaves to resume racing. findTransform attaches ClickButton components, tagged with signs
 * 132–135, to named children of objOpParent, and commonClickButton maps those signs to a tool
 * index or to cancel. BuyTool checks the coin balance and then opens the confirm dialog, passing
 * this object as its IRewardCallBack. SaveRewardData deducts the price, adds one tool and
 * refreshes the labels. While RewardConfirmUI.bWaitClaimReward is set, escape and touch input are
 * ignored.
 */
using UnityEngine;

public class StoreInGamingUI : UI_Logic, IRewardCallBack
{
	#region Var define

	public GameObject       objOpParent;
	public GUIText          textOfAddSpeedCount;
	public GUIText          textOfShieldCount;
	public GUIText          textOfAutoJumpCount;

	public GUIText          textCoinLessTip;

	private ClickButton		clickbtnCancel;
	private ClickButton		clickbtnAddSpeed;
	private ClickButton		clickbtnAutoJump;
	private ClickButton		clickbtnShield;

	#endregion

	#region MonoBehaviour function

	void Start()
	{
		Init();

		RefreshData();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While a purchase confirmation is pending, escape is ignored so the shop cannot close
		// underneath the dialog.
		if (RewardConfirmUI.bWaitClaimReward)
		{
			return;
		}

		if (InputAndroidEscape())
		{
			OnCancel();
		}
	}

	#endregion




	#region class Coustom function

	//刷新数据
	private void RefreshData()
	{
		// Counts come from CFileData, so this must run again after any purchase changes them.
		textOfAddSpeedCount.text = "OWN: " + CFileData.iToolAddSpeedCount;
		textOfAutoJumpCount.text = "OWN: " + CFileData.iToolAutoJumpCount;
		textOfShieldCount.text   = "OWN: " + CFileData.iToolShieldCount;
	}

	public override void findTransform ()
	{
		string strBtnNameAddSpeed = "toolAddSpeed";
		string strBtnNameShield   = "toolShield";
		string strBtnNameAutoJump = "toolAutoJump";
		
		string strBtnNameCancel   = "cancel";
		
		

		// Children are matched by exact name; an unmatched name leaves its button field null.
		foreach(Transform child in objOpParent.GetComponent<Transform>()) 
		{
			if(strBtnNameCancel.Equals(child.gameObject.name))
			{
				clickbtnCancel = child.gameObject.AddComponent<ClickButton>(); 
				// The signs 132–135 are the keys that every common*Button switch uses, so change
				// them together.
				clickbtnCancel.m_iSign = 135;
				commomClickSet(clickbtnCancel);
			}

			if(strBtnNameAddSpeed.Equals(child.gameObject.name))
			{
				clickbtnAddSpeed = child.gameObject.AddComponent<ClickButton>(); 
				clickbtnAddSpeed.m_iSign = 132;
				commomClickSet(clickbtnAddSpeed);
			}

			if(strBtnNameShield.Equals(child.gameObject.name))
			{
				clickbtnShield = child.gameObject.AddComponent<ClickButton>(); 
				clickbtnShield.m_iSign = 133;
				commomClickSet(clickbtnShield);
			}
			
			if(strBtnNameAutoJump.Equals(child.gameObject.name))
			{
				clickbtnAutoJump = child.gameObject.AddComponent<ClickButton>(); 
				clickbtnAutoJump.m_iSign = 134;		
				commomClickSet(clickbtnAutoJump);
			}

		}
	}

	private void commomClickSet(ClickButton btn)
	{
		commonClickBtnDelegateSet(btn);
	}

	//button触发事件
	public override bool commonTouchButton (BaseButton baseObj)
	{
		// Returning false while a confirmation is pending blocks touch handling.
		if (RewardConfirmUI.bWaitClaimReward)
		{
			return false;
		}

		switch (baseObj.m_iSign) 
		{
		case 133: //道具  shield
			break;
		case 132: //道具  addSpeed
			break;
		case 134: //道具  auto jump
			break;
		case 135: // cancel 按钮   界面退出
			break;
		default:
			break;
		}
		
		return true;
	}

	private void OnCancel()
	{
		// Leaving puts the race back into the racing state and restarts its timer from the current
		// time.
		GameLogic.m_euRaceState = EuRaceState.racing;
		
		//界面退出
		GamingScenceUIMgr.instance.InactiveStoreInGamingUI();

		CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_background_game);
		
		//计时器开始
		GameLogic.fStartRacingTime = Time.time;
	}


	public void SaveRewardData(int index)
	{
		// The negative value deducts the price; index 1 deducts arrToolPrice[1].
		CFileData.SetCoinCount(-ShopWithToolUI.arrToolPrice[index]);

		switch(index)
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
		default:
			break;
		}

		// The event id is one-based, so index 2 (auto jump) sends 3.
		Platform.flurryEvent_BuyTool(index + 1);

		RefreshData();
		
	}

	private void BuyTool(int index)
	{
		// For example, with 40 coins and a price of 50, only the tip is shown; Invoke clears it
		// after 2 seconds by method name.
		if (CFileData.coinCount < ShopWithToolUI.arrToolPrice[index])
		{
			textCoinLessTip.text = "you need more golds !";

			Invoke("DisableCoinLessObj", 2);

			return;
		}


		//弹窗
		GamingScenceUIMgr.instance.ActiveBuyToolConfirmUI();
		
		// This flag blocks input here until it is cleared elsewhere.
		RewardConfirmUI.bWaitClaimReward = true;

		if (GamingScenceUIMgr.instance != null)
		{
			SetConfirmUIContent(index);
		}



	}

	private void SetConfirmUIContent(int index)
	{
		if (GamingScenceUIMgr.instance.objBuyToolConfirmUI != null)
		{
			// The order must match the tool indices 0 speed, 1 shield, 2 auto jump.
			string[] strToolContent = new string[3]{"add speed : x1", "shield : x1", "auto jump : x1"};

			GamingScenceUIMgr.instance.objBuyToolConfirmUI.GetComponent<BuyToolConfirmUI>().SetRewardContent(strToolContent[index], ShopWithToolUI.arrToolPrice[index], index, this);
		}
	}


	private void DisableCoinLessObj()
	{
		textCoinLessTip.text = string.Empty;
	}
	
	public override void commonClickButton (BaseButton baseObj)
	{
		// Signs map to indices: 132 is 0, 133 is 1, 134 is 2, and 135 cancels.
		switch (baseObj.m_iSign) 
		{
		case 133: //道具  shield
			BuyTool(1);
			break;
		case 132: //道具  addSpeed
			BuyTool(0);
			break;
		case 134: //道具  auto jump
			BuyTool(2);
			break;
		case 135: // cancel 按钮   界面退出
			OnCancel();
			break;
		default:
			break;
		}
	}
	
	public override void commonLeaveButton (BaseButton baseObj)
	{
		switch (baseObj.m_iSign) 
		{
		case 133: 
			break;
		case 132: 
			break;
		case 134: 
			break;
		case 135: 
			break;
		default:
			break;
		}
	}
	
	public override void commonDragButton (BaseButton baseObj)
	{
		switch (baseObj.m_iSign) 
		{
		case 133: //道具  shield
			break;
		case 132: //道具  addSpeed
			break;
		case 134: //道具  auto jump
			break;
		case 135: // cancel 按钮   界面退出
			break;
		default:
			break;
		}
	}

	#endregion
}
