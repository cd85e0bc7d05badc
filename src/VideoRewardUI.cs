/*
 * Runs the video-reward dialog. Awake wires its OK child as a ClickButton, and clicking OK plays a
 * coin sound, passes 100 to CFileData.SetCoinCount, refreshes the coin display of the screen
 * recorded beneath it and hides the dialog shortly after.
 */
using UnityEngine;

public class VideoRewardUI : UI_Logic {
	
	private ClickButton clickbtnOK;
	
	
	/// <summary>
	/// Init runs in Awake, so the OK button's delegates are set before its first Update.
	/// </summary>
	void Awake(){
		Init();
	}

	/// <summary>
	/// 查找需要操作的对象
	/// </summary>
	public override void findTransform(){
		GameObject objOK = transform.FindChild( "OK" ).gameObject;
		clickbtnOK = objOK.AddComponent<ClickButton>();
		clickbtnOK.m_iSign = UI_Sign.VIDEO_AD_UI_OK;
		this.commonClickBtnDelegateSet(clickbtnOK);
	}
	
	/// <summary>
	/// 按钮点击时调用的函数
	/// </summary>
	public override bool commonTouchButton(BaseButton baseObj) {
		// Accepts every press, so OK always shows its pressed image.
		return true;
	}
	
	/// <summary>
	/// 按钮点击时调用的函数
	/// </summary>
	public override void commonClickButton(BaseButton baseObj) {	
		int iButtonSign = baseObj.m_iSign;
		switch (iButtonSign) {
		case UI_Sign.VIDEO_AD_UI_OK: 
			CUIScenceAudio.instance.PlaySound(EuAudioType.enum_type_gain_coin);
			CFileData.SetCoinCount(100);
			// Deferred by 0.1 s, so the dialog stays visible briefly after the click.
			Invoke("DisableGameobject", 0.1f);
			// Only these four underlying screens get a coin refresh, and any other value refreshes
			// nothing.
			switch (DynamicLoadUI.euBelowVideoAdUI) {
			case EuEnableUI.enum_ui_level:
				ChooseLevel.Instance.RefreshCoinCount();
				break;
			case EuEnableUI.enum_ui_shop_tool:
				ShopWithToolUI.instance.RefreshCoinCount();
				break;
			case EuEnableUI.enum_ui_shop_dollar:
				ShopWithDollarUi.instance.RefreshCoinCount();
				break;
			case EuEnableUI.enum_ui_update_horse:
				UpdateHorse.instance.RefreshCoinCount();
				break;
			}
			break;
		}
	}
	
	void DisableGameobject()
	{
		DynamicLoadUI.instance.InactiveVideoRewardUI();
	}

	/// <summary>
	/// Nothing to undo here, because ClickButton itself restores the up image on leave.
	/// </summary>
	public override void commonLeaveButton(BaseButton baseObj){
	}
}
