/*
 * Daily login bonus panel with five day slots. findTransform builds the slots from a prefab. Using
 * today's slot index (UIFirstPage signTimes minus 1), it sorts each slot's parts into past, today
 * and future, and keeps today's parts in the oCur, oIcon and oWood fields. Start greys today out
 * through CompleteClaim unless UIFirstPage.bToClaim is set; otherwise the claim button pays that
 * day's coins and records the claim. RefreshUI reapplies the state from current UIFirstPage data,
 * and escape or the cancel button closes the panel through DynamicLoadUI.
 */
using UnityEngine;

public class DailyLoginUI : UI_Logic {
	private CAudio m_oAudio;
	/// <summary>
	/// Slots below index 3 (days 1–3) keep coinFlagLess, and days 4 and 5 keep coinFlagMore.
	/// </summary>
	private const int ICON_BOUNDRY = 3;
	
	public GameObject objDayUIParent;
	public const int TOTAL_SIGN_TIMES = 5;
	public static DailyLoginUI instance;
	
	public Texture textureEnableClaim;
	public Texture textureDisableClaim;
	public Texture textureGrayIcon;
	public Texture textureColorIcon;
	
	public GameObject oCancel;
	
	private ClickButton clickbtnCancel;
	private ClickButton clickbtnClaim;
	
	private GameObject oCurClaim;			//Claim按钮
	private GameObject oCurClaimFlag;		//Claim的钩
	
	private GameObject oIcon;

	private GameObject oWoodTop;
	private GameObject oWoodDown;
	private GameObject oWoodArrow;
	/// <summary>
	/// Per-day parts, indexed by slot (day minus 1), are filled in findTransform; there, future
	/// claim flags are destroyed and their entries stay null.
	/// </summary>
	private GameObject[] arrWoodTop = new GameObject[TOTAL_SIGN_TIMES];
	private GameObject[] arrWoodDown = new GameObject[TOTAL_SIGN_TIMES];
	private GameObject[] arrWoodArrow = new GameObject[TOTAL_SIGN_TIMES];
	private GameObject[] arrClaimFlag = new GameObject[TOTAL_SIGN_TIMES];
	private GameObject[] arrWhiteArrow = new GameObject[TOTAL_SIGN_TIMES];
	/// <summary>
	/// Coins per day are read by slot index: day 1 pays 500 and day 3 pays 1000. Only the first
	/// five entries are reached.
	/// </summary>
	private int[] arrDailyReward = new int[7] {500, 750, 1000, 1250, 1500, 1750, 2000};
	
	public int signTimes = 1;
	public bool bClaimComplete = true;
	
	void Awake () {
		instance = this;
    }
	
	// Use this for initialization
	void Start () {
		m_oAudio = CUIScenceAudio.instance;
		Init();
		//若没有满足签到的条件，直接完成claim动作
		if(!UIFirstPage.instance.bToClaim){
			CompleteClaim();
		} 
	}
	
	void RefreshSignData(){
		// Today's slot index: signTimes 3 gives 2, so slots 0 and 1 show their claim flag and slot
		// 2 is today.
		int tempSignTimes = UIFirstPage.instance.signTimes-1;
		for(int i=0;i<TOTAL_SIGN_TIMES;i++){
			if(i<tempSignTimes){
				arrClaimFlag[i].active = true;						//已经签到的Claim叉叉
				arrWhiteArrow[i].active = false;
			}else{
				if(arrClaimFlag[i]!=null)		//为空，表于此天会在之前被改变了claim对象（可签到的天）
					arrClaimFlag[i].active = false;					//未签到的叉叉
			}
			// Every wood piece is hidden first; today's pieces are shown again below only while a
			// claim is pending.
			arrWoodTop[i].active = false;
			arrWoodDown[i].active = false;
			arrWoodArrow[i].active = false;
		}
		arrWhiteArrow[TOTAL_SIGN_TIMES-1].active = false;			//第5天的箭头不存在
		
		if(tempSignTimes>=0){				
			arrWhiteArrow[tempSignTimes].active = false;				//前一天的白色指向今天的箭头消失
		}
		
		// These references were captured in findTransform, so they point at the slot that was
		// today when the panel was built.
		if(UIFirstPage.instance.bToClaim == true){
			if(oCurClaim!=null){
				oCurClaim.guiTexture.texture = textureEnableClaim;
			}
			
			if(oCurClaimFlag!=null){
				oCurClaimFlag.active = false;
			}
			
			if(oIcon!=null){
				oIcon.guiTexture.texture = textureColorIcon;
			}
			
			if(oWoodTop!=null){
				oWoodTop.active = true;
			}
			
			if(oWoodDown!=null){
				oWoodDown.active = true;
			}
			
			if(oWoodArrow!=null){
				oWoodArrow.active = true;
			}
		}
	}
	
	public override void findTransform ()
	{
		string strTextRemark = "textRemark";
		string strWoodTop = "woodTop";
		string strWoodDown = "woodDown";
		string strClaim = "claim";
		string strClaimFlag = "claimFlag";
		string strBigIcon = "bigIcon";
		string strWoodArrow = "woodArrow";
		string strWhiteArrow = "whiteArrow";
		string strTextReward = "textReward";
		string strCoinFlagMore = "coinFlagMore";
		string strCoinFlagLess = "coinFlagLess";
		
		string LOAD_BIG_PRE_PATH = "UI/LoginDayItemUI";
		
		Object loginDayPrefab = Resources.Load (LOAD_BIG_PRE_PATH, typeof(GameObject) );
		GameObject[] arrLoginDay = new GameObject[7];
		
		int tempSignTimes = UIFirstPage.instance.signTimes-1;
		for(int i=0;i<TOTAL_SIGN_TIMES;i++){
			arrLoginDay[i] = Instantiate(loginDayPrefab) as GameObject;
			// Position is set before parenting, and assigning transform.parent keeps the world
			// position, so the slots sit at x 0, 0.2, 0.4, 0.6 and 0.8.
			arrLoginDay[i].transform.localPosition = new Vector3(i*0.2f, 0, 0);
			arrLoginDay[i].transform.parent = objDayUIParent.transform;	//将对象设置为在gameobject（左侧icon）之下
			// Iterating a Transform visits only direct children, so each part must be a direct
			// child of the prefab root.
			foreach(Transform TempChild in arrLoginDay[i].transform.GetComponent<Transform>())
			{
				if(strTextRemark.Equals(TempChild.name)){			//文本提示：第N天
					TempChild.guiText.text = "Day "+(i+1);
				}else if(strClaimFlag.Equals(TempChild.name)){		//Claim按钮的勾或者叉，根据目前的天进行设置
					// Past days keep their flag. Today's flag is hidden but kept for CompleteClaim
					// to show. Future flags are destroyed, which leaves their arrClaimFlag entries
					// null.
					if(i < tempSignTimes){
						arrClaimFlag[i] = TempChild.gameObject;
					}else{
						TempChild.gameObject.SetActiveRecursively(false);
						if(i == tempSignTimes){
							oCurClaimFlag = TempChild.gameObject;
							arrClaimFlag[i] = TempChild.gameObject;
						}else{
							Destroy(TempChild.gameObject);
						}
					}
				}else if(strWoodTop.Equals(TempChild.name)){
					arrWoodTop[i] = TempChild.gameObject;
					if(i!=tempSignTimes){
						TempChild.gameObject.SetActiveRecursively(false);
					}else{
						oWoodTop = TempChild.gameObject;
					}
				}else if(strWoodDown.Equals(TempChild.name)){
					arrWoodDown[i] = TempChild.gameObject;
					if(i!=tempSignTimes){
						TempChild.gameObject.SetActiveRecursively(false);
					}else{
						oWoodDown = TempChild.gameObject;
					}
				}else if(tempSignTimes==i && strClaim.Equals(TempChild.name)){		//可以领取按钮
					if(UIFirstPage.instance.bToClaim){
						TempChild.guiTexture.texture = textureEnableClaim;
						clickbtnClaim = TempChild.gameObject.AddComponent<ClickButton>();
						clickbtnClaim.m_iSign = (int)SIGN_UI.SIGN_DAILY_LOGIN_CLAIM;
						commonClickBtnDelegateSet( clickbtnClaim );
					}
					oCurClaim = TempChild.gameObject;
				}else if(strBigIcon.Equals(TempChild.name)){
					if( i < tempSignTimes ){			//过去的图标变灰
						TempChild.guiTexture.texture = textureGrayIcon;
					}else if( i==tempSignTimes){			//当天的图标为彩色	//{处理未满足领取条件时的处理
						oIcon = TempChild.gameObject;
					}
				}else if(strWoodArrow.Equals(TempChild.name)){			//左侧Icon旁边桥的小木条
					arrWoodArrow[i] = TempChild.gameObject;
					if(i!=tempSignTimes){
						TempChild.gameObject.SetActiveRecursively(false);
					}else{													//保证没有满足领取条件时，还存在此照片
						oWoodArrow = TempChild.gameObject;
					}
				}else if(strWhiteArrow.Equals(TempChild.name)){
					// With today at slot 1, for example, the arrows of slots 0, 1 and 4 are hidden
					// and slots 2 and 3 keep theirs.
					if( i<=tempSignTimes || i==TOTAL_SIGN_TIMES-1){		//当前时间之前和等于当前时间 以及 最后一天时隐藏白色箭头
						TempChild.gameObject.SetActiveRecursively(false);
					}
					arrWhiteArrow[i] = TempChild.gameObject;			//保证没有满足领取条件时，还存在此照片
				}else if(strTextReward.Equals(TempChild.name)){
					TempChild.guiText.text = arrDailyReward[i].ToString();
				}else if(strCoinFlagMore.Equals(TempChild.name)){
					if( i<ICON_BOUNDRY){
						Destroy(TempChild.gameObject);
					}
				}else if(strCoinFlagLess.Equals(TempChild.name)){
					if( i>=ICON_BOUNDRY){
						Destroy(TempChild.gameObject);
					}
				}
			}
		}

		//绑定消息
		clickbtnCancel = oCancel.AddComponent<ClickButton>();
		clickbtnCancel.m_iSign = (int)SIGN_UI.SIGN_DAILY_LOGIN_CANCEL;
		commonClickBtnDelegateSet( clickbtnCancel );
	}
	
	// Update is called once per frame
	void Update () {
		if(UIFirstPage.bWaitLoadEnd)return;
		
		// Escape first dismisses a showing full-screen small platform view; only when none is
		// showing does it close the panel.
		if(InputAndroidEscape()){
			if(Platform.isFullScreenSmallShowing()){
				Platform.hideFullScreenSmall();
			}else{
				OnCancel();
			}
		}
	}
	
	void OnCancel(){
		DynamicLoadUI.instance.InactiveDailyLoginUI();
		UIFirstPage.instance.bDisplayChildUI = false;
		UIFirstPage.instance.ShowOrHideNetworkFlag();
	}
	
	/// <summary>
	/// Needs today's slot to have been found in findTransform, since every reference here is used
	/// without a null check.
	/// </summary>
	void CompleteClaim(){	//更改图片引用
			oCurClaim.guiTexture.texture = textureDisableClaim;							//Claim变灰
			oCurClaimFlag.active = true;												//Claim的钩
			oIcon.guiTexture.texture = textureGrayIcon;										//icon灰色显示
			oWoodTop.active = false;													//连接的上木块消失
			oWoodDown.active = false;													//连接的下木块消失
			oWoodArrow.active = false;													//连接的中间小木头消失
	}
	
	//	1.判断是否触碰到UI
	//	-1：不处理
	//	true：处理
	//	false：不处理
	public override bool commonTouchButton( BaseButton baseObj )
	{
		// Touches are refused while ShiftUiWithBackground locks the UI or the first page is still
		// loading.
		if(ShiftUiWithBackground.g_bLockUI || UIFirstPage.bWaitLoadEnd)
			return false;
		
		return true;
	}
	
	//UI保存isFirstPaySigntime时调用刷新页面
	public void RefreshUI(){
		RefreshSignData();
	}
	
	//	2.处理点击逻辑，点击到UI后才执行的按键
	//	-1：不处理
	//	非-1：传入 数字作为Btn的标识符
	public override void commonClickButton( BaseButton baseObj)
	{
		m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
		int iSign = baseObj.m_iSign;
		switch( iSign )
		{
		case (int)SIGN_UI.SIGN_DAILY_LOGIN_CLAIM:				//点击领取按钮
			CompleteClaim();
			// For example, signTimes 3 pays arrDailyReward[2] = 1000. An index outside 0–4 pays
			// nothing, but the claim still completes.
			int iSignTimes = UIFirstPage.instance.signTimes-1;
			if(iSignTimes>=0 && iSignTimes<TOTAL_SIGN_TIMES){
				CFileData.SetCoinCount(arrDailyReward[iSignTimes]);			//获取金币奖励
			}
			
			// Disabling the button stops a second click from paying again. Clearing bToClaim
			// afterwards means a later RefreshUI does not show today's claim parts again.
			clickbtnClaim.gameObject.GetComponent<ClickButton>().enabled = false;
			Platform.setDailyBonusDay();
			UIFirstPage.instance.bToClaim = false;
			DynamicLoadUI.instance.InactiveDailyBonusAwakeUI();
			break;
		case (int)SIGN_UI.SIGN_DAILY_LOGIN_CANCEL:				//点击x按钮
			OnCancel();
			
		break;
		default:
			break;
		}
	}
	//	3.处理拖拽事件，拖拽时候的事件
	public override void commonDragButton( BaseButton baseObj )
	{
		int iSign = baseObj.m_iSign;
		switch( iSign )
		{
		case (int)SIGN_UI.SIGN_DAILY_LOGIN_CLAIM:				//点击领取按钮（用于后期实现可有可无的动画）
			
			break;
		default:
			break;
		}
	}
	//	4.处理释放事件
	public override void commonLeaveButton( BaseButton baseObj )
	{
		int iSign = baseObj.m_iSign;
		switch( iSign )
		{
		case (int)SIGN_UI.SIGN_DAILY_LOGIN_CLAIM:				//点击领取按钮（用于后期实现可有可无的动画）
			
			break;
		default:
			break;
		}
	}
}
