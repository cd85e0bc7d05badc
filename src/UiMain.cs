/*
 * Drives the stable's main menu screen: it attaches click handlers to named children of objUiOp,
 * shows the current horse's stat bars, values, name and star row, shows coin and star totals, and
 * sends button presses to other screens. Start caches the singletons, measures the full bar width
 * and calls UpdateCurData once. After that, Update runs it each frame unless the offer-time
 * overlay is showing, and lets ShiftHorseOp move the camera and door. The public static flags
 * bResetDataOfCameraAndDoor, bRefreshData and bResetData decide what the next UpdateCurData
 * reloads. Screen changes go through ShiftUI, which locks input, shows a background and calls an
 * Enable... method by name half a second later.
 */
using UnityEngine;

public class UiMain : UI_Logic
{
		
	private CAudio m_oAudio;
	public GameObject objMainUi;
	public GameObject objUiOp;
		
	public GameObject objUiDisplay;
		
	private CGameData	gameDataObj	=	null;
		
	public	GUIText				textCoin					=	null;
	public	GUIText			textStar					=	null;
		
	private	GameObject			objLeaves;
		
	private	ClickButton				clickbtnShop				=	null;
	private	ClickButton				clickbtnMyHorse				=	null;
	private	ClickButton				clickbtnSinglePlayer		=	null;
	private ClickButton 			clickbtnLeft 				= 	null;
	private ClickButton 			clickbtnRight 				= 	null;
	private ClickButton 			clickbtnStore 				= 	null;
	private ClickButton 			clickbtnCenter 				= 	null;
	private ClickButton 			clickbtnDailyTask			= 	null;
	/// <summary>
	/// Set true each time this screen hands off to another screen or back to the title.
	/// </summary>
	public static	bool			bRefresh	=	true;
	public static	bool			bStart	=	false;
		
	public 	Texture			textureSelectOffertime;
	public 	Texture			textureNoSelectOffertime;
	private ClickButton 			clickbtnOffertime			= 	null;
	public	GameObject 			oOfferLight					= 	null;
	public	GUIText				textOfTime					=	null;
		
	public	GameObject			widthOfBackgroundBar		=	null;
	public	GUITexture			textureSpeed				=	null;
	public	GUITexture			textureStamina				=	null;
	public	GUITexture			texturePower				=	null;
	/// <summary>
	/// SetHorseInformation always writes indices 0 to 6, so this needs at least seven entries.
	/// </summary>
	public	Transform[]			arrHorseStar				=	null;
		
	public	GUIText				textSpeedValue				=	null;	
	public	GUIText				textStaminaValue			=	null;
	public	GUIText				textPowerValue				=	null;
	public	GUIText				textHorseName				=	null;
	/// <summary>
	/// Full-length stat bar in pixels, 85% of the background bar's on-screen width; each bar's
	/// width is this times a percent.
	/// </summary>
	private float				width						= 	0;
		
	/// <summary>
	/// These keep the insets' original x, y and height; only the width is rewritten on each
	/// refresh.
	/// </summary>
	private	Rect				rectOfStamina;
	private	Rect				rectOfSpeed;
	private	Rect				rectOfPower;
		
	private	ShiftHorseOp		shiftHorseObj				=	null;
		
		//是否重新进入，初始化的摄像机位置和门位置数据
	public	static	bool		bResetDataOfCameraAndDoor		=	false;
	/// <summary>
	/// When true, the next refresh puts the offer-time button back to its unselected texture.
	/// </summary>
	public	static	bool		bResetData	=	false;
	/// <summary>
	/// Starts true so the first UpdateCurData fills in the horse information.
	/// </summary>
	public static bool bRefreshData = true;
		
	void Start()
	{
		// EnterStableOfCamera.instance must already exist when Start runs, or this throws.
		objLeaves = EnterStableOfCamera.instance.objLeaves;
		m_oAudio = CUIScenceAudio.instance;
		Init ();
			
		Input.multiTouchEnabled = false;
		// Example: a 400-pixel-wide background bar gives width 340.
		width						= 	widthOfBackgroundBar.guiTexture.GetScreenRect().width * 0.85f;
		// Each rect copies the texture's current inset position and height but uses the full
		// width; SetHorseInformation later scales only the width.
		rectOfStamina				=	new Rect(textureStamina.pixelInset.x, textureStamina.pixelInset.y, 
		                                      	width, textureStamina.pixelInset.height);
		rectOfSpeed					=	new Rect(textureSpeed.pixelInset.x, textureSpeed.pixelInset.y, 
		                                     	width, textureSpeed.pixelInset.height);
		rectOfPower					=	new Rect(texturePower.pixelInset.x, texturePower.pixelInset.y, 
		                                     	width, texturePower.pixelInset.height);
		gameDataObj					=	CGameData.GetInstance();
		shiftHorseObj				=	ShiftHorseOp.GetInstance();
			
		// Runs last because SetHorseInformation needs shiftHorseObj, gameDataObj and the bar rects
		// set above.
		UpdateCurData();
	}  
		
	private void UpdateCurData()
	{
		// A camera and door reset takes priority and returns at once. InitData sets bRefreshData,
		// so the horse data is filled in on the next call, one frame later.
		if(bResetDataOfCameraAndDoor)
		{
			InitData();
			bResetDataOfCameraAndDoor	=	false;
			return;
		}
		if(bRefreshData)
		{
				//优惠时间
			if(bResetData)
			{
				if(clickbtnOffertime != null)
				{
					clickbtnOffertime.guiTexture.texture	=	textureNoSelectOffertime;
				}
				bResetData	=	false;
			}
				
			SetHorseInformation();
			bRefreshData				=	false;
			// Shows or hides the daily-task reminder according to the current task state on every
			// data refresh.
			if(CDailyTask.CheckDailyTaskState()){
				DynamicLoadUI.instance.ActiveDailyTaskWakeUI();
			}
			else 
			{
				DynamicLoadUI.instance.InactiveDailyTaskWakeUI();
			}
				
				
			CFileData.g_euHorseSound	=	EuPlaySoundInStable.enum_horse_play_sound_yes;
		}
			
		// The cancel flag is cleared only when the offer button still exists; once the button is
		// destroyed, the flag stays set.
		if(UiOfferTime.bCancel)
		{
			if(clickbtnOffertime != null)
			{
				clickbtnOffertime.guiTexture.texture = textureNoSelectOffertime;
				UiOfferTime.bCancel = false;
			}
		}
	}
		
	void Update()
	{
			//优惠时间
		if(CFileData.bShowOfferTime)//限时优惠
		{
			// CheckOfferTime returns the countdown text and can clear bShowOfferTime. The check
			// below catches the frame where the offer ends.
			textOfTime.text					=	CFileData.CheckOfferTime();
			if(!CFileData.bShowOfferTime)	//当优惠时间正好停止时,如果不是null说明显示了优惠图标
			{
				// Forces a refresh: bResetData resets the button texture, and SetHorseInformation
				// then removes the offer button and light because the offer is no longer shown.
				bRefreshData = true;
				bResetData	=	true;
			}
		}
			
			
			
		// While the overlay covers this screen, the refresh, the camera and door update and the
		// back key are all skipped.
		if(DynamicLoadUI.bShowOffertimeUI)	//如果界面被盖住就不刷新
		{
			return;
		}
			
		UpdateCurData();
			
		shiftHorseObj.UpdateCameraPosAndDoor();
		// The platform back key does the same as the on-screen back button.
		if(InputAndroidEscape())
		{
			OnClickBtnBack();
		}
	}
		
	private void InitData()
	{
		if(objLeaves != null)
		{
			objLeaves.SetActiveRecursively(false);
		}
		// One camera Z per door, indexed by the door index. Doors 4 and 5 sit on the other side,
		// so GetHorseIdInCurDoor must return 0 to 5.
		float[]  arrCameraPosZ = new float[]{5.8f, 1.1f, -3.6f, -8.3f, -7.6f, -2.9f};
		float[]	 fArrAngle = new float[]{87.5f, 267.5f};
		//初始化摄像机矫正视角
		Camera.mainCamera.fieldOfView	=	20f;
		Camera.mainCamera.near			=	5f;
			
		//初始化门的相关参数
		shiftHorseObj			=	ShiftHorseOp.GetInstance();
		// Door state must be set up before GetHorseIdInCurDoor can report the current door.
		shiftHorseObj.InitData(Stable.instance.transBarDoor, Stable.instance.transBlackUI);
		int		curDoorIndex			=	shiftHorseObj.GetHorseIdInCurDoor();
		//根据上次打开的门的路数，设置摄像机的位置;
		Vector3		vtCameraPos		=	new Vector3(-5.8f, 1.15f, arrCameraPosZ[curDoorIndex]);
		Vector3		vtEulerAngle	=	new Vector3(0.5f, fArrAngle[0], 0f);
		// Example: door 2 gives position (-5.8, 1.15, -3.6) facing yaw 87.5. Door 5 moves to x = 6
		// and gives (6, 1.15, -2.9) facing yaw 267.5.
		if(curDoorIndex > 3)
		{
			vtCameraPos.x			=	6f;
			vtEulerAngle.y			=	fArrAngle[1];
		}
			
		Camera.mainCamera.transform.position		=	vtCameraPos;
		Camera.mainCamera.transform.eulerAngles		=	vtEulerAngle;
			
		shiftHorseObj.OpenBarDoor();
		gameDataObj					=	CGameData.GetInstance();
			
		// Makes the next UpdateCurData fill in the horse information for this door.
		bRefreshData							=	true;
	}
		
	private void SetHorseInformation()
	{	
		horseAnimationInStable.bPlaySound = true;
			
			//设置条状图
		rectOfSpeed.width			=	shiftHorseObj.GetHorseSpeedPercent() * width;
		rectOfPower.width			=	shiftHorseObj.GetHorsePowerPercent() * width;
		rectOfStamina.width			=	shiftHorseObj.GetHorseStaminaPercent() * width;
			
			//具体的数值
		textSpeedValue.text			=	shiftHorseObj.GetHorseSpeed().ToString();
		textPowerValue.text			=	shiftHorseObj.GetHorsePower().ToString();
		textStaminaValue.text		=	shiftHorseObj.GetHorseStamina().ToString();
		textHorseName.text			=	shiftHorseObj.GetHorseName();
			
		// Rect is a struct, so changing the cached field does not touch the texture; the inset has
		// to be assigned back here.
		textureSpeed.pixelInset		=	rectOfSpeed;
		textureStamina.pixelInset	=	rectOfStamina;
		texturePower.pixelInset		=	rectOfPower;
			
			//星星显示
		int starcount = shiftHorseObj.GetHorseStarCount();
		// An equipment level of 15 or more adds one star. Example: 4 stars at level 15 lights the
		// first 5 and greys the other 2.
		if(shiftHorseObj.GetHorseToolEquipLevel() >= 15)
			starcount++;
		int		loop;
		for(loop = 0; loop < 7 ; loop++)
		{
			if(loop >= starcount)
			{
				arrHorseStar[loop].guiTexture.texture	=	DynamicLoadUI.instance.textureGrayStar;
			}
			else
			{
				arrHorseStar[loop].guiTexture.texture	=	DynamicLoadUI.instance.textureLightStar;
			}
		}

		textCoin.text					=	gameDataObj.ShowCoin();
		textStar.text					=	gameDataObj.ShowStar();
			
			//左右按钮
		DisableLeftOrRightButton();
			
		if(objLeaves != null)
		{
			objLeaves.SetActiveRecursively(false);
		}
			
			
			//如果在限时展示时间外
		if(!CFileData.bShowOfferTime && clickbtnOffertime != null)
		{
			clickbtnOffertime.gameObject.SetActiveRecursively(false);
			textOfTime.text								=	string.Empty;
			textOfTime.gameObject.active				=	false;
			Destroy(clickbtnOffertime.gameObject);
			clickbtnOffertime							=	null;
			oOfferLight.active							=	false;
			Destroy(oOfferLight);
			oOfferLight									=	null;
		}
	}
		
	public override void findTransform()
	{
		string		strSelectShop				=	"shop";
		string		strSelectMyHorse			=	"myhorse";
		string		strSelectSinglePlayer		=	"singleplayer";
		string		strSelectLeft				=	"left";
		string		strSelectRight				=	"right";
		string		strSelectStorebtn 			= 	"store";
		string		strSelectCenter 			= 	"back";
		string		strSelectDailyTask			=	"dailytask";
		string		btnOffertimeName			=	"offertime";
		// Each child transform gets at most one handler, from the first branch whose name matches.
		// The offer-time name is compared exactly; all the others are compared in lower case.
		Transform[] arrChildren = objUiOp.GetComponentsInChildren<Transform>();
		foreach(Transform child in arrChildren)
		{
			if(strSelectShop.Equals(child.name.ToLower()))
			{
				clickbtnShop			=	child.gameObject.AddComponent<ClickButton>();
				clickbtnShop.m_iSign	=	UI_Sign.MAIN_UI_SHOP;
				commonbuttonSet(clickbtnShop);
			}
			else
			if(btnOffertimeName.Equals(child.gameObject.name))
			{
				clickbtnOffertime			=	child.gameObject.AddComponent<ClickButton>();
				clickbtnOffertime.m_iSign	=	UI_Sign.MAIN_UI_OFFERTIME;
				commonbuttonSet(clickbtnOffertime);
				// Calls ResetRect on the offer button three times in its first second; each call
				// does nothing if the button has been destroyed by then.
				Invoke("ResetClickbtnOfferTime", 0.6f);
				Invoke("ResetClickbtnOfferTime", 0.8f);
				Invoke("ResetClickbtnOfferTime", 1.0f);
			}
			else
			if(strSelectSinglePlayer.Equals(child.name.ToLower()))
			{
				clickbtnSinglePlayer			=	child.gameObject.AddComponent<ClickButton>();
				clickbtnSinglePlayer.m_iSign	=	UI_Sign.MAIN_UI_SINGLEPLAYER;
				commonbuttonSet(clickbtnSinglePlayer);
			}
			else
			if(strSelectMyHorse.Equals(child.name.ToLower()))
			{
				clickbtnMyHorse					=	child.gameObject.AddComponent<ClickButton>();
				clickbtnMyHorse.m_iSign			=	UI_Sign.MAIN_UI_MYHORSE;
				commonbuttonSet(clickbtnMyHorse);
			}
			else
			if(strSelectLeft.Equals(child.name.ToLower()))
			{
				clickbtnLeft					=	child.gameObject.AddComponent<ClickButton>();
				clickbtnLeft.m_iSign			=	UI_Sign.MAIN_UI_LEFT;
				commonbuttonSet(clickbtnLeft);
			}
			else
			if(strSelectRight.Equals(child.name.ToLower()))
			{
				clickbtnRight					=	child.gameObject.AddComponent<ClickButton>();
				clickbtnRight.m_iSign			=	UI_Sign.MAIN_UI_RIGHT;
				commonbuttonSet(clickbtnRight);
			}
			else
			if(strSelectStorebtn.Equals(child.name.ToLower()))
			{
				clickbtnStore					=	child.gameObject.AddComponent<ClickButton>();
				clickbtnStore.m_iSign			=	UI_Sign.MAIN_UI_STORE;
				commonbuttonSet(clickbtnStore);
			}
			else
			if(strSelectCenter.Equals(child.name.ToLower()))
			{
				clickbtnCenter					=	child.gameObject.AddComponent<ClickButton>();
				clickbtnCenter.m_iSign			=	UI_Sign.MAIN_UI_BACK;
				commonbuttonSet(clickbtnCenter);
			}
			else
			if(strSelectDailyTask.Equals(child.name.ToLower()))
			{
				clickbtnDailyTask					=	child.gameObject.AddComponent<ClickButton>();
				clickbtnDailyTask.m_iSign			=	UI_Sign.MAIN_UI_DAILYTASK;
				commonbuttonSet(clickbtnDailyTask);
			}
		}
	}
		
	private void ResetClickbtnOfferTime()
	{
		if(clickbtnOffertime != null)
		{
			clickbtnOffertime.ResetRect();
		}
	}
		
	/// <summary>
	/// Registers this class's touch, drag, click and leave handlers on the button through the base
	/// class.
	/// </summary>
	private void commonbuttonSet(ClickButton btnobj)
	{
		commonClickBtnDelegateSet(btnobj);
	}
		
	/// <summary>
	/// Returning false refuses the touch. The global UI lock and an open offer-time overlay block
	/// every button.
	/// </summary>
	public override bool commonTouchButton(BaseButton baseObj)
	{
			//锁定所有UI操作，开关等待玻璃窗界面和主界面切换时间
		if(ShiftUiWithBackground.g_bLockUI)		return false;
			
			//优惠时间开启时，不允许操作后面界面
		if(DynamicLoadUI.bShowOffertimeUI)
		{
			return false;
		}
		switch(baseObj.m_iSign)
		{
		case UI_Sign.MAIN_UI_SHOP:
			break;
		case UI_Sign.MAIN_UI_MYHORSE:
			break;
		case UI_Sign.MAIN_UI_SINGLEPLAYER:
			break;
		case UI_Sign.MAIN_UI_LEFT:
			// Left is refused when ShiftHorseOp reports no horse to the left.
			if(!ShiftHorseOp.GetInstance().IsLeft())
			{
				return false;
			}
			break;
		case UI_Sign.MAIN_UI_RIGHT:
			// Right is refused when there is no horse to the right, or when the current count has
			// reached the total horse count.
			if(!ShiftHorseOp.GetInstance().IsRight() || 
				ShiftHorseOp.GetInstance().GetCurNumOfHorse() >= CGameData.GetInstance().iTotalHorseCount)
			{
				return false;
			}
			break;
		case UI_Sign.MAIN_UI_STORE:
			break;
		case UI_Sign.MAIN_UI_BACK:										//返回按钮
			break;
		case UI_Sign.MAIN_UI_DAILYTASK:										//每日任务
			break;
		case UI_Sign.MAIN_UI_OFFERTIME:										//优惠时间
			// Shows the pressed look; commonLeaveButton restores the normal texture and text
			// state.
			clickbtnOffertime.guiTexture.texture	=	textureSelectOffertime;
			ButtonUpDownState.DownStateOfText(textOfTime);
			break;
		default:
			break;
		}
		return true;
	}
		
	public override void commonDragButton(BaseButton baseObj)
	{ 
		switch(baseObj.m_iSign)
		{
		case UI_Sign.MAIN_UI_SHOP:
			break;
		case UI_Sign.MAIN_UI_MYHORSE:
			break;
		case UI_Sign.MAIN_UI_SINGLEPLAYER:
			break;
		case UI_Sign.MAIN_UI_LEFT:
			break;
		case UI_Sign.MAIN_UI_RIGHT:
			break;
		case UI_Sign.MAIN_UI_STORE:
			break;
		case UI_Sign.MAIN_UI_BACK:										//返回按钮
			break;
		case UI_Sign.MAIN_UI_DAILYTASK:										//每日任务
			break;
		case UI_Sign.MAIN_UI_OFFERTIME:										//优惠时间
			break;
		default:
			break;
		}
	}
		
	public override void commonClickButton(BaseButton baseObj)
	{
		// Every click plays the stone button sound, and left and right also play the page-turn
		// sound.
		if(baseObj.m_iSign != UI_Sign.MAIN_UI_LEFT && baseObj.m_iSign != UI_Sign.MAIN_UI_RIGHT)
		{
			m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
		}
		else
		{
			m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
			m_oAudio.PlaySound(EuAudioType.enum_type_turn_page);
		}

		switch(baseObj.m_iSign)
		{
		case UI_Sign.MAIN_UI_SHOP:
			ShiftUI("EnableShopUI");
			break;
		case UI_Sign.MAIN_UI_MYHORSE:
			ShiftUI("EnableMyHorseUI");
			break;
		case UI_Sign.MAIN_UI_SINGLEPLAYER:
			ShiftUI("EnableLevelUI");
			break;
		case UI_Sign.MAIN_UI_LEFT:
			// Left and right refresh the horse panel right away instead of waiting for
			// bRefreshData.
			ShiftHorseOp.GetInstance().Left();
			SetHorseInformation();
			break;
		case UI_Sign.MAIN_UI_RIGHT:
			ShiftHorseOp.GetInstance().Right();
			SetHorseInformation();
			break;
		case UI_Sign.MAIN_UI_STORE:
			ShiftUI("EnableStoreUi");
			break;
		case UI_Sign.MAIN_UI_BACK:
			OnClickBtnBack();
			break;
		case UI_Sign.MAIN_UI_DAILYTASK:									//每日任务
			ShiftUI("EnableDailyTaskUI");
			break;
		case UI_Sign.MAIN_UI_OFFERTIME:									//优惠时间
			// Tells the offer overlay it was opened from this screen rather than from the shop.
			UiOfferTime.bFromShopUI		=	false;
			DynamicLoadUI.instance.ActiveOfferTimeUI();
			break;
		default:
			break;
		}
	}
		
	private void DisableLeftOrRightButton()
	{
		clickbtnLeft.gameObject.active	=	ShiftHorseOp.GetInstance().IsShowLeftBtn();
		clickbtnRight.gameObject.active	=	ShiftHorseOp.GetInstance().IsShowRightBtn();
	}
		
	/// <summary>
	/// Plays the offer button's slide-up animations if it still exists, turns off the horse sound,
	/// and schedules BackToFirstPage through ShiftUI.
	/// </summary>
	private void OnClickBtnBack()
	{
		if(clickbtnOffertime != null)
		{
			clickbtnOffertime.animation.Play("OfferTimeUpUI");
			textOfTime.animation.Play("OfferTimeUpText");
			oOfferLight.active	=   false;
		}
		
		horseAnimationInStable.bPlaySound = false;
		CFileData.g_euHorseSound	=	EuPlaySoundInStable.enum_horse_play_sound_no;
		ShiftUI("BackToFirstPage");
		CFileData.bShowDailyBonus	=	true;
	}
		
	private void BackToFirstPage()
	{
		// Closes the open door and saves the selected horse index before the camera leaves the
		// stable.
		shiftHorseObj.CloseCurDoor();
		shiftHorseObj.SavaSelectHorseIndex();
			
		if(objLeaves != null)
		{
			objLeaves.SetActiveRecursively(true);
		}
			
			//折射摄像机视角
		Camera.mainCamera.fieldOfView	=	35f;
		Camera.mainCamera.near			=	3f; 
			
			//还原摄像机数据
		Camera.mainCamera.transform.position		=	SaveCamearOriData.vtCameraOriPos;
		Camera.mainCamera.transform.eulerAngles 	=	SaveCamearOriData.vtCamearOriEulerAngle;
			
		DynamicLoadUI.instance.InactiveMainUI();
			//防止从浏览器返回时，界面不显示标题界面，直接播放完动画
		UiTitleAnimation.bPlayShowAnimation		=	true;
		DynamicLoadUI.instance.ActiveTitleUI();
		UIFirstPage.bRefresh					=	true;
		bRefresh	=	true;
	}
		
	/// <summary>
	/// Works only while g_bEnableShift is true, and clears it at once, so later clicks are ignored
	/// until it is set true again. The Enable... method is invoked by its name string after 0.5
	/// seconds, so renaming one of those methods breaks its button.
	/// </summary>
	private void ShiftUI(string strFunctionName)
	{
		if(ShiftUiWithBackground.g_bEnableShift)
		{
			ShiftUiWithBackground.fStartTime = Time.time;
			ShiftUiWithBackground.g_bLockUI	=	true;
			DynamicLoadUI.instance.ActiveBlackgroundUI();
			Invoke(strFunctionName, 0.5f);
			ShiftUiWithBackground.g_bEnableShift	=	false;
		}
	}
		
	private void EnableShopUI()
	{
		// Records the main screen as the shop's previous screen before the shop opens.
		DynamicLoadUI.euShopPriviourUI			=	EuEnableUI.enum_ui_main;
		DynamicLoadUI.instance.InactiveMainUI();
		DynamicLoadUI.instance.ActiveShopWithToolUI();
		bRefresh = true;
	}
		
	private void EnableStoreUi()
	{
		DynamicLoadUI.euShopPriviourUI			=	EuEnableUI.enum_ui_main;
		DynamicLoadUI.instance.InactiveMainUI();
		DynamicLoadUI.instance.ActiveShopWithDollarUI();
		bRefresh = true;
		// Unlike EnableShopUI, this also resets the door-open flag.
		shiftHorseObj.ResetOpenDoorFlag();
	}
		
	private void EnableDailyTaskUI()
	{
		DynamicLoadUI.instance.InactiveMainUI();
		UIDailyTask.bRefresh	=	true;
		DynamicLoadUI.instance.ActiveDailyTaskUI();
		bRefresh = true;
	}
		
	private void EnableLevelUI()
	{
		DynamicLoadUI.instance.InactiveMainUI();
		DynamicLoadUI.instance.ActiveLevelUI();
		ChooseLevel.bRefreshSmallLevel	=	true;
		bRefresh = true;
		ChooseLevel.emBackUI			=	EuEnableUI.enum_ui_main;
		shiftHorseObj.ResetOpenDoorFlag();
	}
		
	private void EnableMyHorseUI()
	{
		// Saves the camera state before the upgrade screen opens.
		shiftHorseObj.SaveCameraData();
		UpdateHorse.bShow					=	true;
		DynamicLoadUI.instance.InactiveMainUI();
		DynamicLoadUI.instance.ActiveUpdateHorseUI();
		UpdateHorse.emBackUI = EuEnableUI.enum_ui_main;
		bRefresh = true;
		shiftHorseObj.ResetOpenDoorFlag();
	}
	public override void commonLeaveButton(BaseButton baseObj)
	{ 
		switch(baseObj.m_iSign)
		{
		case UI_Sign.MAIN_UI_SHOP:
			break;
		case UI_Sign.MAIN_UI_MYHORSE:
			break;
		case UI_Sign.MAIN_UI_SINGLEPLAYER:
			break;
		case UI_Sign.MAIN_UI_LEFT:
			break;
		case UI_Sign.MAIN_UI_RIGHT:
			break;
		case UI_Sign.MAIN_UI_STORE:
			break;
		case UI_Sign.MAIN_UI_BACK:										//返回按钮
			break;
		// Ends the pressed look that commonTouchButton started on the offer-time button.
		case UI_Sign.MAIN_UI_OFFERTIME:										//优惠时间
			ButtonUpDownState.UpStateOfText(textOfTime);
			clickbtnOffertime.guiTexture.texture		=	textureNoSelectOffertime;
			break;
		default:
			break;
		}
	}
}
