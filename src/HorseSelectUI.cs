/*
 * Runs the horse stable screen, where the player browses horses and upgrades their four equipment
 * types. Buttons found by child name get ClickButton components. Each then goes through three
 * handlers: commonTouchButton draws the pressed look and can refuse the press, commonClickButton
 * acts, and commonLeaveButton restores the look. Start turns the stat and equipment bar textures
 * into rects whose full size comes from their background bars, and SetHorseInformation rescales
 * those rects from ShiftHorseOp values whenever the horse, equipment or coins change. Screen
 * changes go through ShiftUI, which locks the UI and calls the target method by name half a second
 * later.
 */
using UnityEngine;

public class HorseSelectUI : UI_Logic {

	CAudio m_oAudio = null;

	public GameObject objOperateUiParent;
	public Texture textureSelect;
	public Texture textureNoSelect;

	public Transform[] childOfRein;
	public Transform[] childOfSaddle;
	public Transform[] childOfShoe;
	public Transform[] childOfWhip;
	
	/// <summary>
	/// Equipment type that the level text, the pay price and the pay button act on; touching an
	/// equipment button changes it.
	/// </summary>
	bool bActive = false;
	
	ClickButton clickbtnBack;
	ClickButton clickbtnLeft;
	ClickButton clickbtnRight;
	ClickButton clickbtnStore;
	ClickButton clickbtnPay;
	ClickButton clickbtnShoe;
	ClickButton clickbtnRein;
	ClickButton clickbtnSaddle;
	ClickButton clickbtnWhip;
	ClickButton clickbtnStart;

	//current equip index
	EQUIP_NAME equipName = EQUIP_NAME.enum_equip_rein;
	/// <summary>
	/// Static so other code can ask for a refresh; Update then runs SetHorseInformation once and
	/// clears the flag.
	/// </summary>
	public static bool bShow = true;
	
	
	//timing update tools
	public   GameObject SpeedOFF;
	public   GameObject PowerOFF;
	public   GameObject StaminaOFF;

	//horse attributes
	public   GameObject widthOfBackgroundBar;
	public   GUITexture textureSpeed;
	
	public   GUITexture textureStamina;
	public   GUITexture texturePower;
	
	public   GUIText textLevelValue;
	
	//horse star
	public Transform[] arrHorseStar;
	
	/// <summary>
	/// Full pixel width of a stat bar, scaled by each stat's percent in SetHorseInformation.
	/// </summary>
	float width;
	Rect rectOfStamina;
	Rect rectOfSpeed;    
	Rect rectOfPower;
	
	//horse equip 
	float height;
	
	public GUITexture heightEquipBackgroundBar;
	
	public GUITexture textureRein;
	public GUITexture textureSaddle;
	public GUITexture textureShoe;
	public GUITexture textureWhip;
	
	//current player coin
	public GUIText textCoin;

	//remain star
	public GUIText textStar;

	Rect rectOfRein;
	Rect rectOfSaddle;
	Rect rectOfShoe;
	Rect rectOfWhip;
	
	//info
	public GUIText textSpeedValue;
	public GUIText textStaminaValue;
	public GUIText textPowerValue;
	public GUIText textHorseName;
	public GUIText textPay;
	public GUIText textRemark;
	
	CGameData gameDataObj;
	ShiftHorseOp shiftHorseObj;




	public GameObject oSmallCoinFlag;
	private Vector3 oriSmallCoinFlagScale;
	private Vector3 downSmallCoinFlagScale;

	/// <summary>
	/// Set once the saddle button is clicked; the equip-up tutorial then points its particle at the
	/// pay button instead of the saddle.
	/// </summary>
	private static bool bClickEquip;

	private void  Awake ()
	{
		// Activates and at once deactivates the tutorial UI on level 4 while the tutorial is
		// unfinished, so it exists before SetHorseInformation looks up objTutorialEquipUpUI.
		if(ChooseLevel.m_iLevelNum == 4 && !CFileData.bCompleteEquipUpTutorial)
		{
			DynamicLoadUI.instance.ActiveTutorialEquipUpUI();
			DynamicLoadUI.instance.InactiveTutorialEquipUpUI();
		}
	}
	
	void Start ()
	{
		m_oAudio = CUIScenceAudio.instance;
		Init();

		// The pressed scale is 0.005 smaller on x and y; commonTouchButton and commonLeaveButton
		// switch between the two scales.
		oriSmallCoinFlagScale = oSmallCoinFlag.transform.localScale;
		downSmallCoinFlagScale = oriSmallCoinFlagScale;
		downSmallCoinFlagScale.x = oriSmallCoinFlagScale.x  - 0.005f;
		downSmallCoinFlagScale.y = oriSmallCoinFlagScale.y - 0.005f;
		//scene object
		gameDataObj = CGameData.GetInstance();
		shiftHorseObj = ShiftHorseOp.GetInstance();
		
		//cancel surplus equip selected
		equipName = shiftHorseObj.GetRequireUpEquipIndex();
		CancelSelectedTexture(EQUIP_NAME.enum_equip_rein);
		SelectedTexture(equipName);
		
		//nitialize all element of widget
		width = widthOfBackgroundBar.guiTexture.GetScreenRect().width * 0.855f;
		// Only width changes later, so x, y and height stay as laid out in the scene.
		rectOfStamina = new Rect ( textureStamina.pixelInset.x , textureStamina.pixelInset.y , width, textureStamina.pixelInset.height);
		rectOfSpeed = new Rect ( textureSpeed.pixelInset.x , textureSpeed.pixelInset.y , width, textureSpeed.pixelInset.height);
		rectOfPower = new Rect ( texturePower.pixelInset.x , texturePower.pixelInset.y , width, texturePower.pixelInset.height);
		
		height = heightEquipBackgroundBar.guiTexture.GetScreenRect().height * 0.85f;
		rectOfRein = new Rect ( textureRein.pixelInset.x , textureRein.pixelInset.y , textureRein.pixelInset.width , height);
		rectOfSaddle = new Rect ( textureSaddle.pixelInset.x , textureSaddle.pixelInset.y , textureSaddle.pixelInset.width , height);
		rectOfShoe = new Rect ( textureShoe.pixelInset.x , textureShoe.pixelInset.y , textureShoe.pixelInset.width , height);
		rectOfWhip = new Rect ( textureWhip.pixelInset.x , textureWhip.pixelInset.y , textureWhip.pixelInset.width , height);
		
		ShiftRequireUpEuip();
		SetHorseInformation();
	}
	
	//pay
	void EnablePay(){
		
		// The fixed viewport position and scale put the price beside the coin icon; DisablePay
		// moves and enlarges the text for the max-level label.
		textPay.gameObject.active = true;
		textPay.transform.position = new Vector3(0.843f, 0.578f, 2f);
		textPay.transform.localScale = new Vector3(0.7f, 1.2f, 1f);
		clickbtnPay.gameObject.active = true;
		
		oSmallCoinFlag.active = true;
		textLevelValue.gameObject.active = true;
	}
	
	//disable pay
	void DisablePay(){
		textPay.transform.position = new Vector3(0.81f, 0.595f, 2f);
		textPay.transform.localScale = new Vector3(0.9f, 1.5f, 1f);
		oSmallCoinFlag.active = false;

	}
	
	//deselect last selected equip , while select current equip
	void ShiftRequireUpEuip()
	{
		// Removes the highlight from the previous equipment before the new required one is chosen,
		// so only one button looks selected.
		CancelSelectedTexture(equipName);
		equipName = shiftHorseObj.GetRequireUpEquipIndex();
		SelectedTexture(equipName);
	}
	
	void ShowUpdateOFF()
	{
		PowerOFF.guiText.text = shiftHorseObj.GetEquipPowerOFFValue(equipName);
		SpeedOFF.guiText.text = shiftHorseObj.GetEquipSpeedOFFValue(equipName);
		StaminaOFF.guiText.text = shiftHorseObj.GetEquipStaminaOFFValue(equipName);
		
		PowerOFF.gameObject.active = true;
		SpeedOFF.gameObject.active = true;
		StaminaOFF.gameObject.active = true;
		
		// Invoke finds DisableOFFObject by name, so renaming that method stops the labels from
		// hiding; they stay visible for 0.3 seconds.
		Invoke("DisableOFFObject", 0.3f);
	}
	
	void DisableOFFObject()
	{
		PowerOFF.gameObject.active = false;
		SpeedOFF.gameObject.active = false;
		StaminaOFF.gameObject.active = false;
	}
	
	/// <summary>
	/// reflash horse information 
	/// </summary>
	void SetHorseInformation()
	{
		// During the level 4 equip-up tutorial, the particle points at the saddle until it is
		// clicked, then at the pay button.
		if(ChooseLevel.m_iLevelNum == 4 && !CFileData.bCompleteEquipUpTutorial)
		{
			DynamicLoadUI.instance.ActiveTutorialEquipUpUI();
			if(DynamicLoadUI.instance.objTutorialEquipUpUI != null)
			{
				if(bClickEquip)
				{
					DynamicLoadUI.instance.objTutorialEquipUpUI.GetComponent<CTutorialEquipUp>().SetParticlePos(clickbtnPay.transform.position);
				}
				else
				{
					DynamicLoadUI.instance.objTutorialEquipUpUI.GetComponent<CTutorialEquipUp>().SetParticlePos(clickbtnSaddle.transform.position);
				}

			}

		}
		//show total coin
		textCoin.text = gameDataObj.iTotalCoinCount.ToString();
		
		//show horse attributes
		rectOfSpeed.width = shiftHorseObj.GetHorseSpeedPercent() * width;
		rectOfPower.width = shiftHorseObj.GetHorsePowerPercent() * width;
		rectOfStamina.width = shiftHorseObj.GetHorseStaminaPercent() * width;
		
		textSpeedValue.text = shiftHorseObj.GetHorseSpeed().ToString();
		textPowerValue.text = shiftHorseObj.GetHorsePower().ToString();
		textStaminaValue.text = shiftHorseObj.GetHorseStamina().ToString();
		textHorseName.text = shiftHorseObj.GetHorseName();
		
		//show of specification
		textureSpeed.pixelInset= rectOfSpeed;
		textureStamina.pixelInset= rectOfStamina;
		texturePower.pixelInset = rectOfPower;
		
		//reflesh level
		textLevelValue.text = shiftHorseObj.GetEquipUpdateValue(equipName);
		
		//reflash pay
		int iPay = shiftHorseObj.GetEquipUpdatePay(equipName);
		
		// -1 from GetEquipUpdatePay means this equipment has no further upgrade, so a label
		// replaces the price and the coin icon is hidden.
		if(iPay != -1)
		{
			textPay.text = iPay.ToString();
			EnablePay();
		}
		else
		{
			textPay.text = "max up";
			DisablePay();
		}
		
		//reflash star;
		int iStarCount = shiftHorseObj.GetHorseStarCount();
		// An equipment level of 15 or more lights one extra star; for example, 3 stars at level 15
		// light 4 slots and leave 3 gray.
		if(shiftHorseObj.GetHorseToolEquipLevel() >= 15)
		{
			iStarCount ++;
		}
		// Seven slots are written, so arrHorseStar needs at least seven elements.
		for(int i = 0 ; i < 7 ; i ++)
		{
			if(i >= iStarCount)
			{
				arrHorseStar[i].guiTexture.texture = DynamicLoadUI.instance.textureGrayStar;
			}
			else
			{
				arrHorseStar[i].guiTexture.texture = DynamicLoadUI.instance.textureLightStar;
			}
		}
		
		//reflash equip consequence
		rectOfRein.height = shiftHorseObj.GetEuipLevlOfHorse(EQUIP_NAME.enum_equip_rein) * 0.2f * height;
		textureRein.pixelInset = rectOfRein;
		
		rectOfSaddle.height = shiftHorseObj.GetEuipLevlOfHorse(EQUIP_NAME.enum_equip_saddle) * 0.2f * height;
		textureSaddle.pixelInset = rectOfSaddle;
		
		rectOfShoe.height = shiftHorseObj.GetEuipLevlOfHorse(EQUIP_NAME.enum_equip_shoe) * 0.2f * height;
		textureShoe.pixelInset = rectOfShoe;
		
		rectOfWhip.height = shiftHorseObj.GetEuipLevlOfHorse(EQUIP_NAME.enum_equip_whip) * 0.2f * height;
		textureWhip.pixelInset = rectOfWhip;



		//remain star
		textStar.text = gameDataObj.ShowStar ();
		
		//show or hide left or right button
		DisableLeftOrRightBtn();
	}

	void Update ()
	{
		if(bShow)
		{
			SetHorseInformation();
			CFileData.g_euHorseSound = EuPlaySoundInStable.enum_horse_play_sound_yes;
			ShiftHorseOp.GetInstance().SetOpenDoorFlag();
			bShow = false;
		}
		
		// Runs every frame, not only on refresh.
		ShiftHorseOp.GetInstance().UpdateCameraPosAndDoor();

		// The escape key leaves the screen the same way the back button does.
		if(InputAndroidEscape())
		{
			ShiftUI("ShiftPreviousUI");
		}
		
	}
	
	void CancelSelectedTexture(EQUIP_NAME equip)
	{
		// Values outside the four equipment cases change nothing.
		switch(equip)
		{
		case EQUIP_NAME.enum_equip_rein:
			clickbtnRein.guiTexture.texture = textureNoSelect;
			break;
		case EQUIP_NAME.enum_equip_saddle:
			clickbtnSaddle.guiTexture.texture = textureNoSelect;
			break;
		case EQUIP_NAME.enum_equip_shoe:
			clickbtnShoe.guiTexture.texture = textureNoSelect;
			break;
		case EQUIP_NAME.enum_equip_whip:
			clickbtnWhip.guiTexture.texture = textureNoSelect;
			break;
		}
	}
	
	void SelectedTexture(EQUIP_NAME equip)
	{
		switch(equip)
		{
		case EQUIP_NAME.enum_equip_rein:
			clickbtnRein.guiTexture.texture = textureSelect;
			break;
		case EQUIP_NAME.enum_equip_saddle:
			clickbtnSaddle.guiTexture.texture = textureSelect;
			break;
		case EQUIP_NAME.enum_equip_shoe:
			clickbtnShoe.guiTexture.texture = textureSelect;
			break;
		case EQUIP_NAME.enum_equip_whip:
			clickbtnWhip.guiTexture.texture = textureSelect;
			break;
		}
	}
	
	public override void findTransform ()
	{
		string sViewButton = "back";
		string sLeftButton = "left";
		string sRightButton = "right";
		string sStoreButton = "store";
		string sPayButton = "pay";
		string sShoeButton = "shoe";
		string sReinButton = "rein";
		string sSaddleButton = "saddle";
		string sWhipButton = "whip";
		string sStartButton = "start";

		// Only direct children of objOperateUiParent are matched, by exact name; others are
		// ignored. Each match gets a new ClickButton whose m_iSign selects the handler branches
		// below.
		foreach(Transform trans in objOperateUiParent.GetComponent<Transform>())
		{
			if(sViewButton.Equals(trans.gameObject.name))
			{
				clickbtnBack = trans.gameObject.AddComponent<ClickButton>();
				clickbtnBack.m_iSign = (int)btnEnum.enum_btn_ui_view;
				commonClickSet(clickbtnBack);
			}	
			
			else if(sLeftButton.Equals(trans.gameObject.name))
			{
				clickbtnLeft = trans.gameObject.AddComponent<ClickButton>();
				clickbtnLeft.m_iSign = (int)btnEnum.enum_btn_ui_left;
				commonClickSet(clickbtnLeft);
			}
			else if(sRightButton.Equals(trans.gameObject.name))
			{
				clickbtnRight = trans.gameObject.AddComponent<ClickButton>();
				clickbtnRight.m_iSign = (int)btnEnum.enum_btn_ui_right;
				commonClickSet(clickbtnRight);
			}
			else if(sStoreButton.Equals(trans.gameObject.name))
			{
				clickbtnStore =  trans.gameObject.AddComponent<ClickButton>();
				clickbtnStore.m_iSign = (int)btnEnum.enum_btn_ui_store;
				commonClickSet(clickbtnStore);
			}
			else if(sPayButton.Equals(trans.gameObject.name))
			{
				clickbtnPay = trans.gameObject.AddComponent<ClickButton>();
				clickbtnPay.m_iSign = (int)btnEnum.enum_btn_ui_pay;
				commonClickSet(clickbtnPay);
			}
			else if(sShoeButton.Equals(trans.gameObject.name))
			{
				clickbtnShoe = trans.gameObject.AddComponent<ClickButton>();
				clickbtnShoe.m_iSign = (int)btnEnum.enum_btn_ui_shoe;
				commonClickSet(clickbtnShoe);
			}
			else if(sReinButton.Equals(trans.gameObject.name))
			{
				clickbtnRein = trans.gameObject.AddComponent<ClickButton>();
				clickbtnRein.m_iSign = (int)btnEnum.enum_btn_ui_rein;
				commonClickSet(clickbtnRein);
			}
			else if(sSaddleButton.Equals(trans.gameObject.name))
			{
				clickbtnSaddle = trans.gameObject.AddComponent<ClickButton>();
				clickbtnSaddle.m_iSign = (int)btnEnum.enum_btn_ui_saddle;
				commonClickSet(clickbtnSaddle);
			}
			else if(sWhipButton.Equals(trans.gameObject.name))
			{
				clickbtnWhip = trans.gameObject.AddComponent<ClickButton>();
				clickbtnWhip.m_iSign = (int)btnEnum.enum_btn_ui_whip;
				commonClickSet(clickbtnWhip);
			}
			else if(sStartButton.Equals(trans.gameObject.name))
			{
				clickbtnStart = trans.gameObject.AddComponent<ClickButton>();
				clickbtnStart.m_iSign = (int)btnEnum.enum_btn_ui_start;
				commonClickSet(clickbtnStart);
			}
		}
		
	}
	
	void commonClickSet(ClickButton btn)
	{
		// Passes the button to the base class's delegate setup, which links it to the common
		// handlers in this class.
		commonClickBtnDelegateSet(btn);
	}


	public override bool commonTouchButton (BaseButton baseObj)
	{
		// While a screen change is in progress, every press returns false.
		if(ShiftUiWithBackground.g_bLockUI)
		{
			return false;
		}

		switch(baseObj.m_iSign)
		{
		case (int)btnEnum.enum_btn_ui_view:
			break;
		case (int)btnEnum.enum_btn_ui_store:
			break;
		case (int)btnEnum.enum_btn_ui_left:
			if(!shiftHorseObj.IsLeft())
			{
				return false;
			}
			break;
		case (int)btnEnum.enum_btn_ui_right:
			// Moving right is refused when ShiftHorseOp says so or when the current horse number
			// has reached the player's horse count.
			if(!shiftHorseObj.IsRight() || shiftHorseObj.GetCurNumOfHorse() >= gameDataObj.iTotalHorseCount)
			{
				return false;
			}
			break;
		case (int)btnEnum.enum_btn_ui_pay:
			// The pay button's press look is shrinking its text and coin icon; commonLeaveButton
			// undoes both.
			ButtonUpDownState.DownStateOfText(textPay);
			oSmallCoinFlag.transform.localScale = downSmallCoinFlagScale;
			break;
		case (int)btnEnum.enum_btn_ui_shoe:
			// Equipment buttons switch the selection at press time and shrink their child group.
			// Child 3 only shrinks, the others also shift, and child 1 is lifted.
			CancelSelectedTexture(equipName);
			equipName = EQUIP_NAME.enum_equip_shoe;
			clickbtnShoe.guiTexture.texture = textureSelect;
			ButtonUpDownState.BtnDownState(childOfShoe, 3, false, clickbtnShoe.guiTexture.pixelInset.x, clickbtnShoe.guiTexture.pixelInset.y, true);
			break;
		case (int)btnEnum.enum_btn_ui_rein:
			CancelSelectedTexture(equipName);
			equipName = EQUIP_NAME.enum_equip_rein;
			clickbtnRein.guiTexture.texture = textureSelect;
			ButtonUpDownState.BtnDownState(childOfRein, 3, false,clickbtnRein.guiTexture.pixelInset.x, clickbtnRein.guiTexture.pixelInset.y, true);
			break;
		case (int)btnEnum.enum_btn_ui_saddle:
			CancelSelectedTexture(equipName);
			equipName = EQUIP_NAME.enum_equip_saddle;
			clickbtnSaddle.guiTexture.texture = textureSelect;
			ButtonUpDownState.BtnDownState(childOfSaddle, 3, false,clickbtnSaddle.guiTexture.pixelInset.x, clickbtnSaddle.guiTexture.pixelInset.y, true);
			break;
		case (int)btnEnum.enum_btn_ui_whip:
			CancelSelectedTexture(equipName);
			equipName = EQUIP_NAME.enum_equip_whip;
			clickbtnWhip.guiTexture.texture = textureSelect;
			ButtonUpDownState.BtnDownState(childOfWhip, 3, false, clickbtnWhip.guiTexture.pixelInset.x, clickbtnWhip.guiTexture.pixelInset.y, true);
			break;
		case (int)btnEnum.enum_btn_ui_start:
			break;
		}
		
		return true;
	}
	
	public override void commonDragButton(BaseButton baseObj)
	{
		
	}
	
	public override void commonClickButton (BaseButton baseObj)
	{
		// Arrow buttons play the page-turn sound; all other buttons play the stone sound.
		if(baseObj.m_iSign == (int)btnEnum.enum_btn_ui_left || baseObj.m_iSign == (int)btnEnum.enum_btn_ui_right){
			m_oAudio.PlaySound(EuAudioType.enum_type_turn_page);

		}
		else{
			m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
			
		}
		switch(baseObj.m_iSign)
		{
		case (int)btnEnum.enum_btn_ui_view:
			ShiftUI("ShiftPreviousUI");
			break;
		case (int)btnEnum.enum_btn_ui_store:
			ShiftUI("EnableStore");
			break;
		case (int)btnEnum.enum_btn_ui_left:
			// The refresh is delayed by 0.5 seconds and called by name.
			shiftHorseObj.Left();
			ShiftRequireUpEuip();
			Invoke("SetHorseInformation", 0.5f);
			break;
		case (int)btnEnum.enum_btn_ui_right:
			shiftHorseObj.Right();
			ShiftRequireUpEuip();
			Invoke("SetHorseInformation", 0.5f);
			break;
		case (int)btnEnum.enum_btn_ui_pay:
			// Only success returns at once. Every other result falls through to clear the remark
			// text after one second.
			switch(shiftHorseObj.IsFinishUpdateEquip(equipName))
			{
			case RES_MSG.enum_success:
				// A successful upgrade also raises and saves the daily upgrade count and marks the
				// equip-up tutorial as complete if it was not.
				CFileData.nTodayUpdateEquipTimes ++;
				CFileData.SaveTodayUpdateEquipTimes();

				if(!CFileData.bCompleteEquipUpTutorial)
				{
					if(ChooseLevel.m_iLevelNum == 4)
					{
						DynamicLoadUI.instance.InactiveTutorialEquipUpUI();
					}


					CFileData.SaveCompleteEquipUpTutorial();
				}
				ShowUpdateOFF();
				SetHorseInformation();
				m_oAudio.PlaySound(EuAudioType.enum_type_update_equip_success);
				return;
			case RES_MSG.enum_coin_not_enough:
				// Remembers this screen as the shop's previous screen before swapping to the shop.
				DynamicLoadUI.euShopPriviourUI = EuEnableUI.enum_ui_horse_select;
				DynamicLoadUI.instance.ActiveShopWithDollarUI();
				DynamicLoadUI.instance.InactiveHorseSelectUI();
				break;
			case RES_MSG.enum_man_level:
				textRemark.text = "Max level";
				break;
			}
			Invoke("ClearDisplayRemark", 1.0f);
			
			break;
		case (int)btnEnum.enum_btn_ui_shoe:
			SetHorseInformation();
			break;
		case (int)btnEnum.enum_btn_ui_rein:
			SetHorseInformation();
			break;
		case (int)btnEnum.enum_btn_ui_saddle:
			// Moves the tutorial pointer to the pay button on the next refresh.
			bClickEquip = true;
			SetHorseInformation();
			break;
		case (int)btnEnum.enum_btn_ui_whip:
			SetHorseInformation();
			break;
		case (int)btnEnum.enum_btn_ui_start:
			if(ChooseLevel.m_iLevelNum == 4 && !CFileData.bCompleteEquipUpTutorial)
			{
				DynamicLoadUI.instance.InactiveTutorialEquipUpUI();
			}
			ShiftUI("EnableStart");
			break;
		}	
	}
	void  DisableLeftOrRightBtn()
	{
		// Each arrow button is shown only when ShiftHorseOp reports a horse in that direction.
		clickbtnLeft.gameObject.active =  ShiftHorseOp.GetInstance().IsShowLeftBtn();
		clickbtnRight.gameObject.active =  ShiftHorseOp.GetInstance().IsShowRightBtn();
	}
	
	void ShiftUI(string strFunctionName)
	{
		// Runs only while shifting is enabled and then disables it, so repeated presses during the
		// 0.5-second fade schedule only one target.
		if(ShiftUiWithBackground.g_bEnableShift)
		{
			ShiftUiWithBackground.fStartTime = Time.time;
			ShiftUiWithBackground.g_bLockUI = true;
			DynamicLoadUI.instance.ActiveBlackgroundUI();
			// The target is invoked by name, so the strings passed to ShiftUI must match the
			// method names here.
			Invoke(strFunctionName, 0.5f);
			ShiftUiWithBackground.g_bEnableShift = false;
		}
	}
	
	void ShiftPreviousUI()
	{
		if(ChooseLevel.m_iLevelNum == 4 && !CFileData.bCompleteEquipUpTutorial)
		{
			DynamicLoadUI.instance.InactiveTutorialEquipUpUI();
		}
		DynamicLoadUI.instance.InactiveHorseSelectUI();
		DynamicLoadUI.instance.ActiveLevelInfoUI();
		ShiftHorseOp.GetInstance().ResetOpenDoorFlag();
	}
	
	void EnableStart()
	{
		if(ChooseLevel.m_iLevelNum == 4 && !CFileData.bCompleteEquipUpTutorial)
		{
			DynamicLoadUI.instance.InactiveTutorialEquipUpUI();
		}
		DynamicLoadUI.instance.InactiveHorseSelectUI();
		shiftHorseObj.ResetOpenDoorFlag();
		// set next scence
		SetGamingScence();
		shiftHorseObj.SavaSelectHorseIndex();
	}
	
	void  SetGamingScence()
	{
		// Picks the game scene from the chosen level's site type: ring levels get the ring scene,
		// and line and lineAI levels get the linear one. Other site types keep whatever scene was
		// set before.
		switch(LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite)
		{
		case EuSiteType.enum_sitetype_ring:
			ShiftToNextScence.g_euShiftNextScence = EuShiftNextScence.enum_next_scence_game_ring;
			break;
		case EuSiteType.enum_sitetype_line:
		case EuSiteType.enum_sitetype_lineAI:
			ShiftToNextScence.g_euShiftNextScence = EuShiftNextScence.enum_next_scence_game_linear;
			break;
		}
		CommonData.euCurScence = EuScence.enum_scence_game;
		Resources.UnloadUnusedAssets();

		// Loads the transition scene, which uses g_euShiftNextScence to choose the next scene.
		Application.LoadLevel("ShiftScence");
	}
	
	
	void  EnableStore()
	{
		
		if(ChooseLevel.m_iLevelNum == 4 && !CFileData.bCompleteEquipUpTutorial)
		{
			DynamicLoadUI.instance.InactiveTutorialEquipUpUI();
		}
		DynamicLoadUI.euShopPriviourUI = EuEnableUI.enum_ui_horse_select;
		DynamicLoadUI.instance.InactiveHorseSelectUI();
		DynamicLoadUI.instance.ActiveShopWithDollarUI();
	}

	void ClearDisplayRemark()
	{
		textRemark.text = string.Empty;
	}

	public override void commonLeaveButton (BaseButton baseObj)
	{
		// Undoes the press look that commonTouchButton applied for the same button; arrows, back,
		// store and start have none.
		switch(baseObj.m_iSign)
		{
		case (int)btnEnum.enum_btn_ui_view:
			break;
		case (int)btnEnum.enum_btn_ui_store:
			break;
		case (int)btnEnum.enum_btn_ui_left:
			break;
		case (int)btnEnum.enum_btn_ui_right:
			break;
		case (int)btnEnum.enum_btn_ui_pay:
			ButtonUpDownState.UpStateOfText(textPay);
			oSmallCoinFlag.transform.localScale = oriSmallCoinFlagScale;
			break;
		case (int)btnEnum.enum_btn_ui_shoe:
			ButtonUpDownState.BtnUpState(childOfShoe,true);
			break;
		case (int)btnEnum.enum_btn_ui_rein:
			ButtonUpDownState.BtnUpState(childOfRein,true);
			break;
		case (int)btnEnum.enum_btn_ui_saddle:
			ButtonUpDownState.BtnUpState(childOfSaddle,true);
			break;
		case (int)btnEnum.enum_btn_ui_whip:
			ButtonUpDownState.BtnUpState(childOfWhip,true);
			break;
		case (int)btnEnum.enum_btn_ui_start:
			break;
		}	
	}
}
