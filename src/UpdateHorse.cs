/*
 * The "my horse" screen of the stable: browse every stall, owned horses and locked ones alike; pay
 * buys the locked horse in the current stall (ShiftHorseOp.UnlockHorse) or, on an owned horse,
 * upgrades the selected equipment (ShiftHorseOp.IsFinishUpdateEquip), as HorseSelectUI does.
 */
using UnityEngine;

/// <summary>
/// Button signs are UI_Sign.UPDATE_HORSE_UI_BACK plus the name's index in arrBtnName, and
/// arrClickBtn is indexed by sign minus BACK, so the UI_Sign constants must be consecutive in
/// arrBtnName's order.
/// </summary>
public class UpdateHorse : UI_Logic {

	public static UpdateHorse instance;
	//界面显示时刷新
	public static bool bShow = true;
	//返回时回到的界面(主界面或每日任务)
	public static EuEnableUI emBackUI = EuEnableUI.enum_ui_main;

	CAudio m_oAudio = null;
	CGameData gameDataObj;
	ShiftHorseOp shiftHorseObj;

	public GameObject objOperateUiParent;
	public Texture textureSelect;
	public Texture textureNoSelect;

	//按钮: back, store, dailytask, left, right, rein, shoe, saddle, whip, pay (UI_Sign.UPDATE_HORSE_UI_BACK ...)
	static readonly string[] arrBtnName = { "back", "store", "dailytask", "left", "right", "rein", "shoe", "saddle", "whip", "pay" };
	//按 EQUIP_NAME 的顺序: rein, saddle, shoe, whip
	static readonly int[] arrEquipSign = { UI_Sign.UPDATE_HORSE_UI_REIN, UI_Sign.UPDATE_HORSE_UI_SADDLE, UI_Sign.UPDATE_HORSE_UI_SHOE, UI_Sign.UPDATE_HORSE_UI_WHIP };
	/// <summary>
	/// Each of the ten names must exist as a direct child of objOperateUiParent, because
	/// SetHorseInformation and SetEquipTexture index these slots without checking for null.
	/// </summary>
	ClickButton[] arrClickBtn = new ClickButton[10];

	//current equip index
	EQUIP_NAME equipName = EQUIP_NAME.enum_equip_rein;

	//horse star
	public Transform[] arrHorseStar;

	//horse equip
	float height;
	public GUITexture heightEquipBackgroundBar;
	public GUITexture textureRein;
	public GUITexture textureSaddle;
	public GUITexture textureShoe;
	public GUITexture textureWhip;

	//info
	public GUIText textCoin;
	public GUIText textStar;
	public GUIText textSpeedValue;
	public GUIText textStaminaValue;
	public GUIText textPowerValue;
	public GUIText textHorseName;
	public GUIText textLevelValue;
	public GUIText textPay;
	public GUIText textRemark;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if(instance == this)
		{
			instance = null;
		}
	}

	void Start()
	{
		m_oAudio = CUIScenceAudio.instance;
		Init();
		gameDataObj = CGameData.GetInstance();
		shiftHorseObj = ShiftHorseOp.GetInstance();
		// Example: a 200 px bar gives height 170; SetEquipBar draws level × 0.2 × 170, so level 3
		// draws 102 px and level 5 fills all 170.
		height = heightEquipBackgroundBar.GetScreenRect().height * 0.85f;

		SetEquipTexture(EQUIP_NAME.enum_equip_rein, textureNoSelect);
		ShiftRequireUpEuip();
		SetHorseInformation();
	}

	void Update()
	{
		// bShow works as a one-shot request: setting it true anywhere makes the next frame refresh
		// the screen and reopen the door, and then it is cleared. Its initial true repeats Start's
		// refresh on the first frame.
		if(bShow)
		{
			ShiftRequireUpEuip();
			SetHorseInformation();
			CFileData.g_euHorseSound = EuPlaySoundInStable.enum_horse_play_sound_yes;
			shiftHorseObj.SetOpenDoorFlag();
			bShow = false;
		}

		// Runs every frame while this screen is active, not only after a refresh.
		shiftHorseObj.UpdateCameraPosAndDoor();

		if(InputAndroidEscape())
		{
			// The back key goes through the same ShiftUI gate as the back button, so it is ignored
			// while a transition is locked.
			ShiftUI("ShiftPreviousUI");
		}
	}

	public void RefreshCoinCount()
	{
		textCoin.text = gameDataObj.ShowCoin();
	}

	/// <summary>
	/// reflash horse information: a locked horse shows its price (and the level it needs),
	/// an owned one the price of the selected equipment
	/// </summary>
	void SetHorseInformation()
	{
		RefreshCoinCount();
		textStar.text = gameDataObj.ShowStar();

		textSpeedValue.text = shiftHorseObj.GetHorseSpeed().ToString();
		textPowerValue.text = shiftHorseObj.GetHorsePower().ToString();
		textStaminaValue.text = shiftHorseObj.GetHorseStamina().ToString();
		textHorseName.text = shiftHorseObj.GetHorseName();

		if(!CFileData.arrbHorseUnlock[shiftHorseObj.GetRealityHorseID()])
		{
			textPay.text = shiftHorseObj.GetHorseBuyPrice().ToString();
			// A locked horse shows either nothing or its unlock level, for example "level 4",
			// depending on IsToLevel.
			textLevelValue.text = shiftHorseObj.IsToLevel() ? string.Empty : "level " + shiftHorseObj.GetUnLockLevelNum();
		}
		else
		{
			textLevelValue.text = shiftHorseObj.GetEquipUpdateValue(equipName);
			int iPay = shiftHorseObj.GetEquipUpdatePay(equipName);
			// -1 from GetEquipUpdatePay marks equipment that cannot be upgraded further.
			textPay.text = (iPay != -1) ? iPay.ToString() : "max up";
		}

		//reflash star;
		int iStarCount = shiftHorseObj.GetHorseStarCount();
		// Example: a horse with 3 stars whose equipment level is 15 or more lights 4 of the 7
		// stars.
		if(shiftHorseObj.GetHorseToolEquipLevel() >= 15)
		{
			iStarCount ++;
		}
		// The count is fixed at seven, so arrHorseStar needs at least 7 entries.
		for(int i = 0 ; i < 7 ; i ++)
		{
			arrHorseStar[i].guiTexture.texture = (i >= iStarCount) ? DynamicLoadUI.instance.textureGrayStar : DynamicLoadUI.instance.textureLightStar;
		}

		//reflash equip consequence
		SetEquipBar(textureRein, EQUIP_NAME.enum_equip_rein);
		SetEquipBar(textureSaddle, EQUIP_NAME.enum_equip_saddle);
		SetEquipBar(textureShoe, EQUIP_NAME.enum_equip_shoe);
		SetEquipBar(textureWhip, EQUIP_NAME.enum_equip_whip);

		//show or hide left or right button (locked horses can be browsed too)
		arrClickBtn[UI_Sign.UPDATE_HORSE_UI_LEFT - UI_Sign.UPDATE_HORSE_UI_BACK].gameObject.active = shiftHorseObj.IsShowLeftBtn();
		arrClickBtn[UI_Sign.UPDATE_HORSE_UI_RIGHT - UI_Sign.UPDATE_HORSE_UI_BACK].gameObject.active = shiftHorseObj.IsShowRightBtnShop();
	}

	void SetEquipBar(GUITexture texture, EQUIP_NAME equip)
	{
		Rect rect = texture.pixelInset;
		rect.height = shiftHorseObj.GetEquipLevel(equip) * 0.2f * height;
		texture.pixelInset = rect;
	}

	void SetEquipTexture(EQUIP_NAME equip, Texture texture)
	{
		// arrEquipSign is indexed by the EQUIP_NAME value, while arrBtnName lists shoe before
		// saddle; the two arrays are linked only through the sign, which picks the slot of the
		// child with the matching name.
		arrClickBtn[arrEquipSign[(int)equip] - UI_Sign.UPDATE_HORSE_UI_BACK].guiTexture.texture = texture;
	}

	//deselect last selected equip , while select current equip
	void SelectEquip(EQUIP_NAME equip)
	{
		// The old selection is reset before equipName changes; doing it the other way round would
		// leave two buttons highlighted.
		SetEquipTexture(equipName, textureNoSelect);
		equipName = equip;
		SetEquipTexture(equipName, textureSelect);
	}

	void ShiftRequireUpEuip()
	{
		SelectEquip(shiftHorseObj.GetRequireUpEquipIndex());
	}

	public override void findTransform()
	{
		foreach(Transform trans in objOperateUiParent.GetComponent<Transform>())
		{
			// Enumerating a Transform visits only its direct children; names not in arrBtnName are
			// ignored. Example: "saddle" is found at index 7 and gets sign BACK+7.
			int index = System.Array.IndexOf(arrBtnName, trans.gameObject.name);
			if(index >= 0)
			{
				arrClickBtn[index] = trans.gameObject.AddComponent<ClickButton>();
				arrClickBtn[index].m_iSign = UI_Sign.UPDATE_HORSE_UI_BACK + index;
				commonClickBtnDelegateSet(arrClickBtn[index]);
			}
		}
	}

	public override bool commonTouchButton(BaseButton baseObj)
	{
		// Returning false refuses the touch, so buttons do nothing while a screen transition holds
		// the lock.
		if(ShiftUiWithBackground.g_bLockUI)
		{
			return false;
		}

		switch(baseObj.m_iSign)
		{
		case UI_Sign.UPDATE_HORSE_UI_LEFT:
			if(!shiftHorseObj.IsLeft())
			{
				return false;
			}
			break;
		case UI_Sign.UPDATE_HORSE_UI_RIGHT:
			if(!shiftHorseObj.IsRight())
			{
				return false;
			}
			break;
		case UI_Sign.UPDATE_HORSE_UI_PAY:
			ButtonUpDownState.DownStateOfText(textPay);
			break;
		default:
			// Equipment buttons change the selection on touch; the click that follows only
			// refreshes the numbers (the default case in commonClickButton).
			int iEquip = System.Array.IndexOf(arrEquipSign, baseObj.m_iSign);
			if(iEquip >= 0)
			{
				SelectEquip((EQUIP_NAME)iEquip);
			}
			break;
		}
		return true;
	}

	public override void commonClickButton(BaseButton baseObj)
	{
		if(baseObj.m_iSign == UI_Sign.UPDATE_HORSE_UI_LEFT || baseObj.m_iSign == UI_Sign.UPDATE_HORSE_UI_RIGHT)
		{
			m_oAudio.PlaySound(EuAudioType.enum_type_turn_page);
		}
		else
		{
			m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
		}

		switch(baseObj.m_iSign)
		{
		case UI_Sign.UPDATE_HORSE_UI_BACK:
			ShiftUI("ShiftPreviousUI");
			break;
		case UI_Sign.UPDATE_HORSE_UI_STORE:
			ShiftUI("EnableStore");
			break;
		case UI_Sign.UPDATE_HORSE_UI_DAILYTASK:
			ShiftUI("EnableDailyTask");
			break;
		case UI_Sign.UPDATE_HORSE_UI_LEFT:
			shiftHorseObj.Left();
			ShiftRequireUpEuip();
			// The equipment highlight changes at once; the horse's numbers and stars refresh 0.5 s
			// later.
			Invoke("SetHorseInformation", 0.5f);
			break;
		case UI_Sign.UPDATE_HORSE_UI_RIGHT:
			shiftHorseObj.Right();
			ShiftRequireUpEuip();
			Invoke("SetHorseInformation", 0.5f);
			break;
		case UI_Sign.UPDATE_HORSE_UI_PAY:
			OnPay();
			break;
		default:		//rein, shoe, saddle, whip
			SetHorseInformation();
			break;
		}
	}

	/// <summary>
	/// 未解锁的马: 购买; 已拥有的马: 升级选中的装备
	/// </summary>
	void OnPay()
	{
		// UnlockHorse is always tried first; enum_have_deal means the horse is already owned, and
		// only then is the selected equipment upgraded.
		RES_MSG res = shiftHorseObj.UnlockHorse();
		bool bUpdateEquip = (res == RES_MSG.enum_have_deal);
		if(bUpdateEquip)
		{
			res = shiftHorseObj.IsFinishUpdateEquip(equipName);
		}

		switch(res)
		{
		case RES_MSG.enum_success:
			if(bUpdateEquip)
			{
				// Only equipment upgrades are counted, and the count is saved at once.
				CFileData.nTodayUpdateEquipTimes ++;
				CFileData.SaveTodayUpdateEquipTimes();
			}
			else
			{
				//把解锁的马放到前面的栅栏 (as UiOfferTime does)
				CloneHorseInStable.instance.MoveUnlockHorseDataToTop();
			}
			SetHorseInformation();
			m_oAudio.PlaySound(EuAudioType.enum_type_update_equip_success);
			// Returning here skips the delayed ClearDisplayRemark, since no remark was written.
			return;
		case RES_MSG.enum_coin_not_enough:
			// Not enough coins opens the dollar shop in place of a remark; the 1 s remark clear is
			// still scheduled.
			EnableStore();
			break;
		case RES_MSG.enum_level_not_enough:
			textRemark.text = "Unlock at level " + shiftHorseObj.GetUnLockLevelNum();
			break;
		case RES_MSG.enum_man_level:
			textRemark.text = "Max level";
			break;
		}
		Invoke("ClearDisplayRemark", 1.0f);
	}

	void ClearDisplayRemark()
	{
		textRemark.text = string.Empty;
	}

	void ShiftUI(string strFunctionName)
	{
		// The gate is cleared here, so a second tap does nothing until g_bEnableShift is true
		// again.
		if(ShiftUiWithBackground.g_bEnableShift)
		{
			ShiftUiWithBackground.fStartTime = Time.time;
			ShiftUiWithBackground.g_bLockUI = true;
			DynamicLoadUI.instance.ActiveBlackgroundUI();
			// The target runs by name 0.5 s after the background panel is shown, so
			// strFunctionName must name a method of this class, such as "EnableStore".
			Invoke(strFunctionName, 0.5f);
			ShiftUiWithBackground.g_bEnableShift = false;
		}
	}

	void EnableStore()
	{
		// Recorded so that the shop knows to return to this screen.
		DynamicLoadUI.euShopPriviourUI = EuEnableUI.enum_ui_update_horse;
		DynamicLoadUI.instance.InactiveUpdateHorseUI();
		DynamicLoadUI.instance.ActiveShopWithDollarUI();
	}

	//离开马厩: 摄像机回到进来时的马
	void EnableDailyTask()
	{
		DynamicLoadUI.instance.InactiveUpdateHorseUI();
		shiftHorseObj.ResetCameraToNearHorseOfPlayer();
		UIDailyTask.bRefresh = true;
		DynamicLoadUI.instance.ActiveDailyTaskUI();
	}

	void ShiftPreviousUI()
	{
		// emBackUI decides where back leads; the daily-task path skips reopening the door and
		// refreshing the main screen.
		if(emBackUI == EuEnableUI.enum_ui_dailytask)
		{
			EnableDailyTask();
			return;
		}
		DynamicLoadUI.instance.InactiveUpdateHorseUI();
		shiftHorseObj.ResetCameraToNearHorseOfPlayer();
		ShiftHorseOp.GetInstance().SetOpenDoorFlag();
		UiMain.bRefreshData = true;
		DynamicLoadUI.instance.ActiveMainUI();
	}

	public override void commonLeaveButton(BaseButton baseObj)
	{
		if(baseObj.m_iSign == UI_Sign.UPDATE_HORSE_UI_PAY)
		{
			// Restores the pay text that commonTouchButton pressed down when the touch began.
			ButtonUpDownState.UpStateOfText(textPay);
		}
	}
}
