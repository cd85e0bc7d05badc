/*
 * Shows a confirmation panel with a title and a reward amount. When OK is clicked, it plays a
 * button sound and asks the supplied callback to save the reward for the stored task index. The
 * caller fills the panel through SetRewardContent before the user acts. Start calls Init, which
 * runs findTransform to wire the OK and cancel children as buttons. Releasing either button, or
 * pressing the Android escape key, closes the panel through whichever UI manager exists and clears
 * RewardConfirmUI's waiting flag.
 */
using UnityEngine;

public class BuyToolConfirmUI : UI_Logic
{
	/// <summary>
	/// Start takes this from the UI-scene audio if one exists, otherwise from the game-scene audio;
	/// it stays null if neither exists.
	/// </summary>
	CAudio m_oAudio;
	#region public data
	public GUIText textTitle;
	public GUIText textReward;
	#endregion
	#region private data
	//按键
	ClickButton clickbtnOK;
	ClickButton clickbtnCancel;
	
	//普通任务完成后保存奖励金币需要接口
	IRewardCallBack rewardCallBack;
	
	//任务索引
	static int taskItem;
	public static bool bWaitClaimReward = false;
	#endregion
	
	// Use this for initialization
	void Start () 
	{
		Init();

		if(m_oAudio == null)
		{
			if(CUIScenceAudio.instance != null)
			{
				m_oAudio = CUIScenceAudio.instance;
			}
			else if(CGameScenceAudio.m_oInstance != null)
			{
				m_oAudio = CGameScenceAudio.m_oInstance;
			}
		}
	}
	
	void Update()
	{
		if(InputAndroidEscape())
		{
			OnCancel();
		}	
	}
	
	void OnCancel()
	{
		DisableGameobject();
		ResetClaimFlag();
	}

	void ResetClaimFlag()
	{
		RewardConfirmUI.bWaitClaimReward = false;
	}
	
	public void SetRewardContent(string strTitle, int reward, int taskIndex, IRewardCallBack iRewardCallBack)
	{
		textTitle.text  = strTitle;
		textReward.text = reward.ToString();
		rewardCallBack  = iRewardCallBack;
		// taskItem is static, so the last call on any instance decides which task the OK button
		// saves.
		taskItem        = taskIndex;
	}
	
	#region UI_Logic interface
    public override void findTransform()
	{
		// Searches every descendant, not only direct children. If a name repeats, each match gets
		// its own ClickButton and the field keeps the last one. "textOK" is matched only so that
		// it is skipped.
		Transform[] oTranform = base.transform.GetComponentsInChildren<Transform>();

		for(int i = 0; i < oTranform.Length; i++)
		{
			if(oTranform[i].name.Equals("OK"))
			{
				clickbtnOK = oTranform[i].gameObject.AddComponent<ClickButton>();
		        clickbtnOK.m_iSign = (int)EnumBtnSign.enum_uiConfirmBuyToolOK;
				commonClickBtnDelegateSet(clickbtnOK);
			}
			else if(oTranform[i].name.Equals("textOK"))
			{
			}
			else if(oTranform[i].name.Equals("cancel"))
			{
				clickbtnCancel = oTranform[i].gameObject.AddComponent<ClickButton>();
		        clickbtnCancel.m_iSign = (int)EnumBtnSign.enum_uiConfirmBuyToolCancel;
				commonClickBtnDelegateSet(clickbtnCancel);
			}
		}				
	}

	public override bool commonTouchButton(BaseButton baseObj)
	{
		return true;
	}

	public override void commonClickButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
			case (int)EnumBtnSign.enum_uiConfirmBuyToolOK:
				{
					// The callback from SetRewardContent must be set before OK is clicked. The
					// panel is not closed here; closing happens in commonLeaveButton when the
					// touch is released.
					m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
					rewardCallBack.SaveRewardData(taskItem);
					ResetClaimFlag();
				}
				break;
				
			case (int)EnumBtnSign.enum_uiConfirmBuyToolCancel:
				break;
		}
	}
	
	public override void commonDragButton(BaseButton baseObj)
	{
	}

	public override void commonLeaveButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
			case (int)EnumBtnSign.enum_uiConfirmBuyToolOK:
				// Both buttons close the panel on release, so OK saves on click and then closes on
				// leave, while cancel does nothing until release.
				OnCancel();
				break;
					
			case (int)EnumBtnSign.enum_uiConfirmBuyToolCancel:
				OnCancel();
				break;
		}
	}
	#endregion
	
	#region private methods
	void DisableGameobject()
	{
		// DynamicLoadUI is tried first; if neither manager exists, the panel stays open.
		if(DynamicLoadUI.instance != null)
		{
			DynamicLoadUI.instance.InactiveBuyToolConfirmUI();
		}
		else if(GamingScenceUIMgr.instance != null)
		{
			GamingScenceUIMgr.instance.InactiveBuyToolConfirmUI();	
		}
	}
	#endregion
}
