/*
 * Shows the chosen race's details when the level-info panel opens, and sends the player back, to
 * the shop, or on to horse selection. Awake caches the panel's text fields. Start fetches the
 * audio and game-data singletons. On the first Update after bInitText is set, RefreshDisplayObj
 * fills the fields from LevelInformation and CFileData for ChooseLevel.m_iLevelNum. Button clicks
 * go through ShiftUI, which locks input, shows a background, and after half a second calls the
 * matching transition method by name.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class CurLevelInfo : UI_Logic
{
	/// <summary>
	/// When true, the next Update refreshes every displayed value once. Transitions to the level
	/// list and to horse selection set it back to true, so the panel is redrawn when it is shown
	/// again.
	/// </summary>
	private bool bInitText = true;

	public static CurLevelInfo instance;

	private CAudio m_oAudio;

	private GameObject objDisplayInfo;

	private GUIText textRacingName;

	private GUIText textSiteName;

	private GUIText textHard;

	private GUIText textRound;

	private GUIText textCompetitors;

	private GUIText textTaskOne;

	private GUIText textTaskTwo;

	private GUIText textTaskThree;

	public GameObject objLevelInfoOp;

	private ClickButton clickbtnBack;

	private ClickButton clickbtnDailytask;

	private ClickButton clickbtnNext;

	private ClickButton clickbtnStore;

	public GameObject[] objStar;

	public CGameData gameDataObj;

	public GUIText textCoin;

	public GUIText textStar;

	public GameObject objLoadTexture;

	private void InitTexture()
	{
		// Each entry in the table below names one icon resource and lists the one-based level
		// numbers that use it. For example, "2_4_22" is stored at indices 1, 3 and 21.
		int levelCount = CommonData.m_iTotalLevelCount;
		Texture[] textures = new Texture[levelCount];
		string[] iconNames = new string[]
		{
			"1_27_31_39_50",
			"2_4_22",
			"3_16_19_21_49_51",
			"5",
			"6",
			"7_9_33_37_53_55_57_60",
			"8_35_38_40_56_58_59",
			"10_11",
			"12_42_48_54",
			"13_25",
			"14",
			"15_20",
			"17_23_32",
			"18_24_30_36",
			"26",
			"28",
			"29_34_43",
			"41_46",
			"44_45",
			"47_52"
		};
		for (int i = 0; i < iconNames.Length; i++)
		{
			string iconName = iconNames[i];
			Texture texture = Resources.Load("Texture/BigIcon/" + iconName) as Texture;
			// A missing resource is logged by name and its levels are left without an icon.
			if (texture == null)
			{
				Debug.Log(iconName);
			}
			else
			{
				string[] levelNumbers = iconName.Split(new char[]
				{
					'_'
				});
				for (int j = 0; j < levelNumbers.Length; j++)
				{
					int levelIndex = int.Parse(levelNumbers[j]) - 1;
					// Numbers outside 1..60 are skipped rather than throwing on the array write.
					if (levelIndex >= 0 && levelIndex < levelCount)
					{
						textures[levelIndex] = texture;
					}
				}
			}
		}
	}

	private void Awake()
	{
		// Other scripts reach this panel through the static instance. OnDestroy clears it only if
		// it still points here, so a newer instance is not wiped.
		CurLevelInfo.instance = this;
		this.InitDisplayObj();
	}

	private void OnDestroy()
	{
		if (CurLevelInfo.instance == this)
		{
			CurLevelInfo.instance = null;
		}
	}

	private void Start()
	{
		this.m_oAudio = CUIScenceAudio.instance;
		// Update runs only after Start, so gameDataObj is set before the first refresh reads coins
		// and stars.
		this.Init();
		this.gameDataObj = CGameData.GetInstance();
	}

	private void InitDisplayObj()
	{
		string raceName = "textRaceName";
		string siteName = "textSiteName";
		string round = "textRound";
		string competitors = "textCompetitors";
		string taskOne = "textTask1";
		string taskTwo = "textTask2";
		string taskThree = "textTask3";
		this.objDisplayInfo = base.transform.Find("LevelInfoUiDisplay").gameObject;
		// Enumerating a Transform yields only its direct children, so the text objects must sit
		// directly under LevelInfoUiDisplay. Names are matched case-sensitively, and any name that
		// does not match leaves its field null.
		foreach (Transform transform in this.objDisplayInfo.GetComponentInChildren<Transform>())
		{
			if (raceName.Equals(transform.gameObject.name))
			{
				this.textRacingName = transform.gameObject.guiText;
			}
			else if (siteName.Equals(transform.gameObject.name))
			{
				this.textSiteName = transform.gameObject.guiText;
			}
			else if (round.Equals(transform.gameObject.name))
			{
				this.textRound = transform.gameObject.guiText;
			}
			else if (competitors.Equals(transform.gameObject.name))
			{
				this.textCompetitors = transform.gameObject.guiText;
			}
			else if (taskOne.Equals(transform.gameObject.name))
			{
				this.textTaskOne = transform.gameObject.guiText;
			}
			else if (taskTwo.Equals(transform.gameObject.name))
			{
				this.textTaskTwo = transform.gameObject.guiText;
			}
			else if (taskThree.Equals(transform.gameObject.name))
			{
				this.textTaskThree = transform.gameObject.guiText;
			}
		}
	}

	private void RefreshDisplayObj()
	{
		this.textRacingName.text = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].strLevelName;
		this.textSiteName.text = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].strSiteName;
		this.textRound.text = string.Concat(new object[]
		{
			LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sMatchLength,
			" m"
		});
		this.textCompetitors.text = string.Concat(new object[]
		{
			LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sPersonCount,
			" player"
		});
		// Adds the plural ending, so 1 gives "1 player" and 4 gives "4 players".
		if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sPersonCount > 1)
		{
			this.textCompetitors.text += "s";
		}
		this.textTaskOne.text = LevelInformation.GetTaskOneDesc(ChooseLevel.m_iLevelNum);
		this.textTaskTwo.text = LevelInformation.GetTaskTwoDesc(ChooseLevel.m_iLevelNum);
		this.textTaskThree.text = LevelInformation.GetTaskThreeDesc(ChooseLevel.m_iLevelNum);
		for (int i = 0; i < 3; i++)
		{
			// Hides each star whose index is not below the stars earned for this level. With 2
			// earned, only objStar[2] is hidden.
			if (i >= CFileData.arrLevelStar[ChooseLevel.m_iLevelNum])
			{
				this.objStar[i].SetActiveRecursively(false);
			}
		}
		int curLevelIndex = ChooseLevel.m_iLevelNum;
		// Level index 26 matches the 27 in "1_27_31_39_50", so that resource becomes the icon.
		// Indices outside 0..59 leave the current texture unchanged.
		if (curLevelIndex >= 0 && curLevelIndex < CommonData.m_iTotalLevelCount)
		{
			string[] iconNames = new string[]
			{
				"1_27_31_39_50",
				"2_4_22",
				"3_16_19_21_49_51",
				"5",
				"6",
				"7_9_33_37_53_55_57_60",
				"8_35_38_40_56_58_59",
				"10_11",
				"12_42_48_54",
				"13_25",
				"14",
				"15_20",
				"17_23_32",
				"18_24_30_36",
				"26",
				"28",
				"29_34_43",
				"41_46",
				"44_45",
				"47_52"
			};
			for (int j = 0; j < iconNames.Length; j++)
			{
				string iconName = iconNames[j];
				string[] levelNumbers = iconName.Split(new char[]
				{
					'_'
				});
				for (int k = 0; k < levelNumbers.Length; k++)
				{
					int levelIndex = int.Parse(levelNumbers[k]) - 1;
					if (curLevelIndex == levelIndex)
					{
						Texture texture = Resources.Load("Texture/BigIcon/" + iconName) as Texture;
						this.objLoadTexture.guiTexture.texture = texture;
					}
				}
			}
		}
	}

	private void Update()
	{
		if (this.bInitText)
		{
			this.RefreshDisplayObj();
			this.bInitText = false;
			this.textCoin.text = this.gameDataObj.ShowCoin();
			this.textStar.text = this.gameDataObj.ShowStar();
			// Runs inside the one-time block, so the feature view is shown once per refresh and
			// not every frame.
			Platform.showFeatureView(FeatureViewPosType.LEFT);
		}
		// The Android back key takes the same delayed path as the Back button.
		if (this.InputAndroidEscape())
		{
			this.ShiftUI("ShiftPreviousUI");
		}
	}

	public override void findTransform()
	{
		string back = "back";
		string dailytask = "dailytask";
		string next = "next";
		string store = "store";
		foreach (Transform transform in this.objLevelInfoOp.GetComponentInChildren<Transform>())
		{
			// Names are lowercased before comparison, so "Back" and "BACK" both match. The m_iSign
			// values set here are the ones commonClickButton switches on.
			if (transform.gameObject.name.ToLower().Equals(back))
			{
				this.clickbtnBack = transform.gameObject.AddComponent<ClickButton>();
				this.clickbtnBack.m_iSign = UI_Sign.LEVEL_INFO_UI_BACK;
				this.commonClickbtnSet(this.clickbtnBack);
			}
			else if (transform.gameObject.name.ToLower().Equals(dailytask))
			{
				this.clickbtnDailytask = transform.gameObject.AddComponent<ClickButton>();
				this.clickbtnDailytask.m_iSign = UI_Sign.LEVEL_INFO_UI_DAILYTASK;
				this.commonClickbtnSet(this.clickbtnDailytask);
			}
			else if (transform.gameObject.name.ToLower().Equals(store))
			{
				this.clickbtnStore = transform.gameObject.AddComponent<ClickButton>();
				this.clickbtnStore.m_iSign = UI_Sign.LEVEL_INFO_UI_STORE;
				this.commonClickbtnSet(this.clickbtnStore);
			}
			else if (transform.gameObject.name.ToLower().Equals(next))
			{
				this.clickbtnNext = transform.gameObject.AddComponent<ClickButton>();
				this.clickbtnNext.m_iSign = UI_Sign.LEVEL_INFO_UI_NEXT;
				this.commonClickBtnDelegateSet(this.clickbtnNext);
			}
		}
	}

	private void commonClickbtnSet(ClickButton objBtn)
	{
		this.commonClickBtnDelegateSet(objBtn);
	}

	public override bool commonTouchButton(BaseButton baseObj)
	{
		// While a transition holds the UI lock, touches are refused.
		return !ShiftUiWithBackground.g_bLockUI;
	}

	public override void commonDragButton(BaseButton baseObj)
	{
	}

	private void ShiftPreviousUI()
	{
		this.bInitText = true;
		// Hides this panel, opens the level list and asks ChooseLevel to refresh its small-level
		// view.
		DynamicLoadUI.instance.InactiveLevelInfoUI();
		DynamicLoadUI.instance.ActiveLevelUI();
		ChooseLevel.bRefreshSmallLevel = true;
	}

	private void EnableNext()
	{
		this.bInitText = true;
		HorseSelectUI.bShow = true;
		DynamicLoadUI.instance.InactiveLevelInfoUI();
		DynamicLoadUI.instance.ActiveHorseSelectUI();
	}

	private void EnableStore()
	{
		// Records this panel as the shop's previous UI before opening the shop.
		DynamicLoadUI.euShopPriviourUI = EuEnableUI.enum_ui_level_info;
		DynamicLoadUI.instance.InactiveLevelInfoUI();
		DynamicLoadUI.instance.ActiveShopWithDollarUI();
	}

	public override void commonClickButton(BaseButton baseObj)
	{
		this.m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
		switch (baseObj.m_iSign)
		{
		case UI_Sign.LEVEL_INFO_UI_BACK:
			this.ShiftUI("ShiftPreviousUI");
			break;
		case UI_Sign.LEVEL_INFO_UI_NEXT:
			this.ShiftUI("EnableNext");
			this.clickbtnNext.gameObject.layer = 0;
			break;
		case UI_Sign.LEVEL_INFO_UI_STORE:
			this.ShiftUI("EnableStore");
			break;
		}
		// Hides the feature view on every click, whichever button was pressed.
		Platform.hideFeatureView();
	}

	public override void commonLeaveButton(BaseButton baseObj)
	{
	}

	private void ShiftUI(string strFunctionName)
	{
		// Only one transition can be pending. Later calls return at once until g_bEnableShift is
		// set to true again.
		if (!ShiftUiWithBackground.g_bEnableShift)
		{
			return;
		}
		ShiftUiWithBackground.fStartTime = Time.time;
		ShiftUiWithBackground.g_bLockUI = true;
		DynamicLoadUI.instance.ActiveBlackgroundUI();
		// The method is found by its string name, so renaming ShiftPreviousUI, EnableNext or
		// EnableStore breaks the transition without any compile error.
		base.Invoke(strFunctionName, 0.5f);
		ShiftUiWithBackground.g_bEnableShift = false;
	}
}
