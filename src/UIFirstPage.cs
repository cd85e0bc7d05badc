/*
 * Drives the title screen: it wires its four buttons, gates input while loading, a child panel or
 * the start animation is active, and routes each click to starting a race, settings, the daily
 * bonus or the more-games list. Awake and Start set up the loading wait, the fake-loading timer,
 * the sign-in state and the local notifications, and ShowRedFlag adds the reminder flags a second
 * later. Update refreshes those flags when bRefresh is raised and turns the back key into the exit
 * prompt. The static flags are shared with other screens, which set bRefresh and clear
 * bDisplayChildUI.
 */
using UnityEngine;

public class UIFirstPage : UI_Logic
{
	public const int TOTAL_SIGN_TIMES = 5;

	public static UIFirstPage instance;

	private CAudio m_oAudio;

	public static bool bEnterGame = true;

	public static bool bWaitLoadEnd = true;

	private ClickButton clickbtnMoreGames;

	private ClickButton clickbtnDailyLogin;

	private ClickButton clickbtnStart;

	private ClickButton clickbtnGameSet;

	public GameObject oDlayShowUIParent;

	private GameObject objBlackUI;

	public int monthOfToday;

	public int dayOfToday;

	public int yearOfToday;

	public int signTimes = 1;

	public bool bToClaim = true;

	public static bool bRefresh;

	public static bool bPlayStartAnim;

	private void Awake()
	{
		instance = this;
		if (ShiftUiWithBackground.instance != null)
		{
			objBlackUI = ShiftUiWithBackground.instance.gameObject;
		}
		// When fake loading is still pending, input stays blocked for a fixed 5 seconds; otherwise
		// the page is usable at once.
		if (!Platform.bWaitFakeLoadingOver)
		{
			Invoke("LoadUIEnd", 5f);
		}
		else
		{
			bWaitLoadEnd = false;
		}
	}

	private void LoadUIEnd()
	{
		bWaitLoadEnd = false;
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	private void Start()
	{
		m_oAudio = CUIScenceAudio.instance;
		Init();
		Platform.Init();
		if (!Platform.bWaitFakeLoadingOver)
		{
			Invoke("disableFakeLoading", Platform.lanuchWaitTime);
		}
		// Sign data is read before the flag timer and again after canShowDailyBonus, so bToClaim
		// reflects the latest platform state when the daily login panel is considered.
		CheckSignData();
		Invoke("ShowRedFlag", 1f);
		CFileData.g_euHorseSound = EuPlaySoundInStable.enum_horse_play_sound_no;
		Platform.canShowDailyBonus();
		CheckSignData();
		SetNotification();
		// The daily login panel opens by itself only if the player has not claimed today, the
		// setting allows it, the device is online and the platform agrees; bDisplayChildUI then
		// blocks the page's own buttons.
		if (CFileData.bShowDailyBonus && bToClaim && Platform.IsConnectNetwork() && Platform.canShowDailyBonus())
		{
			bDisplayChildUI = true;
			DynamicLoadUI.instance.ActiveDailyLoginUI();
		}
	}

	private void ShowRedFlag()
	{
		ShowOrHideNetworkFlag();
		ShowOrHideDailyLoginFlag();
	}

	private void SetDailyBonusNotification()
	{
		// Notification 1 is switched on only once today's bonus has been claimed and switched off
		// while a claim is still pending.
		if (!bToClaim)
		{
			Platform.setNotification(1, b: true, 0L, "Horse Racing", Platform.notification[1]);
		}
		else
		{
			Platform.setNotification(1, b: false, 0L, "Horse Racing", Platform.notification[1]);
		}
	}

	public void SetNotification()
	{
		// With notifications turned off, both scheduled notifications are cancelled and nothing is
		// rescheduled.
		if (!CFileData.bNotify)
		{
			CancelAllNotification();
			return;
		}
		CheckSignData();
		SetDailyBonusNotification();
		long timestampInterval = 259200000L;
		Platform.setNotification(2, b: false, timestampInterval, "Horse Racing", Platform.notification[2]);
	}

	public void CancelAllNotification()
	{
		Platform.cancelNotification(2);
		Platform.cancelNotification(1);
	}

	private void CheckSignData()
	{
		// signTimes and bToClaim are cached here; every caller re-reads them before acting, since
		// the claim can change while this page is open.
		signTimes = Platform.getDailyBonusDay();
		bToClaim = !Platform.hasGetTodayBonus();
	}

	public void ShowOrHideNetworkFlag()
	{
		bool bConnected = Platform.IsConnectNetwork();
		// The more-games reminder is shown only until the player first taps More Games, and only
		// while online.
		if (CFileData.bFirstAwakeMoreGame && !CFileData.bCompleteMoreGameClick)
		{
			if (bConnected)
			{
				DynamicLoadUI.instance.ActiveMoreGameAwakeUI();
			}
			else
			{
				DynamicLoadUI.instance.InactiveMoreGameAwakeUI();
			}
		}
	}

	private void ShowOrHideDailyLoginFlag()
	{
		CheckSignData();
		if (bToClaim)
		{
			DynamicLoadUI.instance.ActiveDailyBonusAwakeUI();
		}
		else
		{
			DynamicLoadUI.instance.InactiveDailyBonusAwakeUI();
		}
	}

	private void Update()
	{
		// Nothing else runs until loading ends or while the start animation plays, so queued
		// refreshes wait as well.
		if (bWaitLoadEnd || bPlayStartAnim)
		{
			return;
		}
		if (bRefresh)
		{
			ShowOrHideDailyLoginFlag();
			ShowOrHideNetworkFlag();
			bRefresh = false;
		}
		// The back key first closes a small full-screen panel if one is showing; only a second
		// press opens the exit prompt, and bDisplayChildUI stops further presses until that prompt
		// is closed.
		if (!bDisplayChildUI && InputAndroidEscape())
		{
			if (Platform.isFullScreenSmallShowing())
			{
				Platform.hideFullScreenSmall();
				return;
			}
			if (UIExit.instance != null)
			{
				UIExit.instance.SetExitUI();
			}
			DynamicLoadUI.instance.ActiveExitUI();
			bDisplayChildUI = true;
			Platform.showFullScreenSmallExit();
		}
	}

	private void disableFakeLoading()
	{
		Platform.bWaitFakeLoadingOver = true;
		Platform.disableFakeLoading();
		Platform.showFullScreenSmall();
	}

	public override void findTransform()
	{
		string strMoreGames = "moregames";
		string strDailyLogin = "dailylogin";
		string strStart = "start";
		string strGameSet = "gameset";
		// Child names are lowered before the exact match, so "Start" and "START" both bind; each
		// match gets a new ClickButton whose m_iSign (170–173) is the code commonClickButton
		// switches on.
		foreach (Transform child in oDlayShowUIParent.transform.GetComponentsInChildren<Transform>())
		{
			string strName = child.name.ToLower();
			if (strMoreGames.Equals(strName))
			{
				clickbtnMoreGames = child.gameObject.AddComponent<ClickButton>();
				clickbtnMoreGames.m_iSign = UI_Sign.FIRST_UI_MOREGAMES;
				CommonClickbtnSet(clickbtnMoreGames);
			}
			else if (strStart.Equals(strName))
			{
				clickbtnStart = child.gameObject.AddComponent<ClickButton>();
				clickbtnStart.m_iSign = UI_Sign.FIRST_UI_START;
				CommonClickbtnSet(clickbtnStart);
			}
			else if (strDailyLogin.Equals(strName))
			{
				clickbtnDailyLogin = child.gameObject.AddComponent<ClickButton>();
				clickbtnDailyLogin.m_iSign = UI_Sign.FIRST_UI_DAILYLOGIN;
				CommonClickbtnSet(clickbtnDailyLogin);
			}
			else if (strGameSet.Equals(strName))
			{
				clickbtnGameSet = child.gameObject.AddComponent<ClickButton>();
				clickbtnGameSet.m_iSign = UI_Sign.FIRST_UI_GAMESET;
				CommonClickbtnSet(clickbtnGameSet);
			}
		}
	}

	private void CommonClickbtnSet(ClickButton clickBtn)
	{
		commonClickBtnDelegateSet(clickBtn);
	}

	public override bool commonTouchButton(BaseButton baseObj)
	{
		// Returning false refuses the touch while a child panel is open, loading is pending or the
		// start animation runs.
		if (bDisplayChildUI || bWaitLoadEnd || bPlayStartAnim)
		{
			return false;
		}
		return true;
	}

	public override void commonDragButton(BaseButton baseObj)
	{
	}

	public override void commonClickButton(BaseButton baseObj)
	{
		m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
		switch (baseObj.m_iSign)
		{
		case UI_Sign.FIRST_UI_START:
			DynamicLoadUI.instance.InactiveMoreGameAwakeUI();
			DynamicLoadUI.instance.InactiveDailyBonusAwakeUI();
			DynamicLoadUI.instance.InactiveDailyBonusNotConnectInternetAwakeUI();
			// After the tutorial, the title plays its disappear animation and the page hides
			// itself a second later; before it, the game scene is loaded straight away.
			if (CFileData.bCompleteBaseOperationOfTutorial)
			{
				bPlayStartAnim = true;
				UiTitleAnimation.bPlayDisappear = true;
				oDlayShowUIParent.SetActiveRecursively(state: false);
				Invoke("DlayDealStart", 1f);
			}
			else
			{
				EnableGamingScence();
			}
			break;
		case UI_Sign.FIRST_UI_GAMESET:
			bDisplayChildUI = true;
			DynamicLoadUI.instance.ActiveCenterUI();
			break;
		case UI_Sign.FIRST_UI_DAILYLOGIN:
			// Offline, a not-connected hint appears and is hidden again after 2 seconds; online,
			// the panel opens only when the platform allows it.
			if (!Platform.IsConnectNetwork())
			{
				DynamicLoadUI.instance.ActiveDailyBonusNotConnectInternetAwakeUI();
				Invoke("InactiveNotConnectInternetUI", 2f);
			}
			else if (Platform.canShowDailyBonus())
			{
				CheckSignData();
				bDisplayChildUI = true;
				DynamicLoadUI.instance.ActiveDailyLoginUI();
			}
			break;
		case UI_Sign.FIRST_UI_MOREGAMES:
			// The first tap records the click and removes the reminder; every tap opens the
			// more-games list.
			if (!CFileData.bCompleteMoreGameClick)
			{
				CFileData.ClickMoreGame();
				DynamicLoadUI.instance.InactiveMoreGameAwakeUI();
			}
			Platform.showMoreGames();
			break;
		}
	}

	private void InactiveNotConnectInternetUI()
	{
		DynamicLoadUI.instance.InactiveDailyBonusNotConnectInternetAwakeUI();
	}

	private void DlayDealStart()
	{
		EnterStableOfCamera.bEndPlayAnimation = false;
		base.gameObject.SetActiveRecursively(state: false);
		bEnterGame = false;
	}

	public override void commonLeaveButton(BaseButton baseObj)
	{
	}

	private void ShiftUI(string strFunctionName)
	{
		// g_bEnableShift is cleared right away, so a second call within the 0.5-second delay
		// schedules nothing; EnableGamingScence sets it again.
		if (ShiftUiWithBackground.g_bEnableShift)
		{
			ShiftUiWithBackground.fStartTime = Time.time;
			ShiftUiWithBackground.g_bLockUI = true;
			if (objBlackUI != null)
			{
				objBlackUI.SetActiveRecursively(state: true);
			}
			Invoke(strFunctionName, 0.5f);
			ShiftUiWithBackground.g_bEnableShift = false;
		}
	}

	private void EnableGamingScence()
	{
		// Unlocks the UI and restores the shift flag before loading, then leaves through
		// "ShiftScence" with the game ring as the next scene.
		ShiftUiWithBackground.g_bLockUI = false;
		CommonData.euCurScence = EuScence.enum_scence_game;
		base.gameObject.SetActiveRecursively(state: false);
		ShiftUiWithBackground.g_bEnableShift = true;
		ShiftToNextScence.g_euShiftNextScence = EuShiftNextScence.enum_next_scence_game_ring;
		Application.LoadLevel("ShiftScence");
	}
}
