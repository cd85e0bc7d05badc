using UnityEngine;

/// <summary>
/// ui pause.
/// </summary>
public class UiPause : UI_Logic {
	
	/// <summary>
	/// The instance.
	/// </summary>
	public static	UiPause	instance;
	private	CAudio	m_oAudio;
	
	/// <summary>
	/// The obj pause op.
	/// </summary>
	public GameObject objPauseOp;
	/// <summary>
	/// The clickbtn restart.
	/// </summary>
	private ClickButton clickbtnRestart;
	/// <summary>
	/// The clickbtn resume.
	/// </summary>
	private ClickButton clickbtnResume;
	/// <summary>
	/// The clickbtn quit.
	/// </summary>
	private ClickButton clickbtnQuit;
	/// <summary>
	/// The clickbtn gravity.
	/// </summary>
	private ClickButton clickbtnGravity;
	/// <summary>
	/// The clickbtn manual.
	/// </summary>
	private ClickButton clickbtnManual;
	/// <summary>
	/// The clickbtn sensitive.
	/// </summary>
	private ClickButton clickbtnSensitive;
	/// <summary>
	/// A flag mark point manual or gravity to cotrol.
	/// </summary>
	public GameObject oManualFlag,oGravityFlag;
	/// <summary>
	/// The o current senstive bar.
	/// </summary>
	public GameObject oCurSenstiveBar;
	
	/// <summary>
	/// The o current sensitive point.
	/// </summary>
	public GameObject oCurSensitivePoint;
	/// <summary>
	/// The rect sensitive bar.
	/// </summary>
	private Rect rectSensitiveBar;
	/// <summary>
	/// The width of the f background.
	/// </summary>
	private float fBackgroundWidth;
	/// <summary>
	/// The left of the f background.
	/// </summary>
	private float fBackgroundLeft;
	/// <summary>
	/// The vt ori position sensitive point.
	/// </summary>
	private Vector3 vtOriPosSensitivePoint;
	
	/// <summary>
	/// Whether the pause ui needs to be refreshed.
	/// </summary>
	public static bool bShowText=true;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Clears the instance when destroyed.
	/// </summary>
	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		m_oAudio=CGameScenceAudio.m_oInstance;
		GameLogic.m_euRaceState = EuRaceState.racePause;
		Init();
		//contro bar at the scrceen width 
		fBackgroundWidth=clickbtnSensitive.guiTexture.GetScreenRect().width;
		//left of bar
		fBackgroundLeft=clickbtnSensitive.guiTexture.GetScreenRect().x;
		//Rect of sensitive bar
		rectSensitiveBar=oCurSenstiveBar.guiTexture.pixelInset;
		//the original position of sensitive point
		vtOriPosSensitivePoint=oCurSensitivePoint.transform.position;
		
		InitShow();
	}
	
	/// <summary>
	/// Inits the show.
	/// </summary>
	void InitShow()
	{
		if(CFileData.bGravity)
		{
			oManualFlag.active=false;
			oGravityFlag.active=true;
		}
		else
		{
			oManualFlag.active=true;
			oGravityFlag.active=false;
		}
		
		rectSensitiveBar.width=CFileData.sens_width*fBackgroundWidth;
		oCurSenstiveBar.guiTexture.pixelInset=rectSensitiveBar;
		vtOriPosSensitivePoint.x=(rectSensitiveBar.width+fBackgroundLeft)/Screen.width;	
		oCurSensitivePoint.transform.position=vtOriPosSensitivePoint;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		if(bShowText)
		{
			InitShow();
			Platform.showFeatureView(FeatureViewPosType.MIDDLE);
			bShowText=false;
		}
		
#if UNITY_ANDROID
		if (true == InputAndroidEscape())
		{
			OnResume();
			return;
		}
#endif
	}
	
	/// <summary>
	/// Finds the transform.
	/// </summary>
	public	override	void	findTransform()
	{
		string	sTmpRestart="restart";
		string	sTmpResume="resume";
		string	sTmpQuit="quit";
		//control type and sensitive of control
		string	sTmpGravity="gravity",sTmpManual="manual",sTmpSensitive="sensitive";
		
		Transform	oTmpTrans;
		Transform[]	arrTrns=objPauseOp.GetComponentsInChildren<Transform>();
		int			iCnter=0, iMaxNum=arrTrns.Length;
		while (iCnter < iMaxNum)
		{
			oTmpTrans=arrTrns[iCnter];
			if (oTmpTrans.gameObject.name.ToLower().Equals(sTmpResume))
			{
				clickbtnResume=oTmpTrans.gameObject.AddComponent<ClickButton>();
				//continue gaming and back to gaming ui
				clickbtnResume.m_iSign=(int)EuControl.enum_clickbtn_pause_resume;
				CommonClickBtnSet(clickbtnResume);
			}
			else if (oTmpTrans.gameObject.name.ToLower().Equals(sTmpRestart))
			{
				clickbtnRestart=oTmpTrans.gameObject.AddComponent<ClickButton>();
				//restart the gaming and back to gaming ui
				clickbtnRestart.m_iSign=(int)EuControl.enum_clickbtn_pause_restart;
				CommonClickBtnSet(clickbtnRestart);
			}
			else if (oTmpTrans.gameObject.name.ToLower().Equals(sTmpQuit))
			{
				clickbtnQuit=oTmpTrans.gameObject.AddComponent<ClickButton>();
				//quit the gaming and back to track ui
				clickbtnQuit.m_iSign=(int)EuControl.enum_clickbtn_pause_quit;
				CommonClickBtnSet(clickbtnQuit);
			}
			else if (oTmpTrans.gameObject.name.ToLower().Equals(sTmpManual))
			{
				clickbtnManual=oTmpTrans.gameObject.AddComponent<ClickButton>();
				//control type be manual and back to gaming ui
				clickbtnManual.m_iSign=(int)EuControl.enum_clickbtn_change_manual;
				CommonClickBtnSet(clickbtnManual);
			}
			else if (oTmpTrans.gameObject.name.ToLower().Equals(sTmpGravity))
			{
				clickbtnGravity=oTmpTrans.gameObject.AddComponent<ClickButton>();
				//control type be gravity and back to gaming ui
				clickbtnGravity.m_iSign=(int)EuControl.enum_clickbtn_change_gravity;
				CommonClickBtnSet(clickbtnGravity);
			}
			else if (oTmpTrans.gameObject.name.ToLower().Equals(sTmpSensitive))
			{
				clickbtnSensitive=oTmpTrans.gameObject.AddComponent<ClickButton>();
				//change control sense
				clickbtnSensitive.m_iSign=(int)EuControl.enum_clickbtn_change_sensitive;
				CommonClickBtnSet(clickbtnSensitive);
			}
			++iCnter;
		}
	}
	
	/// <summary>
	/// Commons the click button set.
	/// </summary>
	/// <param name='clickBtn'>
	/// Click button.
	/// </param>
	public void	CommonClickBtnSet(ClickButton clickBtn)
	{
		commonClickBtnDelegateSet(clickBtn);
	}
	
	/// <summary>
	/// Commons the touch button.
	/// </summary>
	/// <returns>
	/// The touch button.
	/// </returns>
	/// <param name='baseObj'>
	/// Base object.
	/// </param>
	public override bool commonTouchButton(BaseButton baseObj)
	{
		switch ((EuControl)(baseObj.m_iSign))
		{
		case EuControl.enum_clickbtn_pause_resume:
			break;
		case EuControl.enum_clickbtn_pause_restart:
			break;
		case EuControl.enum_clickbtn_pause_quit:
			break;
		case EuControl.enum_clickbtn_change_manual:
			break;
		case EuControl.enum_clickbtn_change_gravity:
			break;
		case EuControl.enum_clickbtn_change_sensitive:
			ChangeSencitive();
			break;
		}
		return true;
	}
	
	/// <summary>
	/// Changes the sencitive.
	/// </summary>
	private	void	ChangeSencitive()
	{
		float fPosX=-1f;
#if UNITY_ANDROID
		if(Application.platform !=  RuntimePlatform.Android)
		{
			fPosX=Input.mousePosition.x;
		}
		else
		{
			if(Input.touches.Length>0)
			{
				fPosX=Input.touches[0].position.x;
			}
		}
#else
		if (Input.touches.Length > 0)
		{
			fPosX= Input.touches[0].position.x;
		}
#endif	
		if(fPosX<0)
		{
			return;
		}
		//adjust sensitive's form
		rectSensitiveBar.width=fPosX-fBackgroundLeft;
		oCurSenstiveBar.guiTexture.pixelInset=rectSensitiveBar;
		//adjust sensitive's position depend on form
		vtOriPosSensitivePoint.x=fPosX/Screen.width;	
		oCurSensitivePoint.transform.position=vtOriPosSensitivePoint;
	}
	
	/// <summary>
	/// Ons the resume.
	/// </summary>
	public	void	OnResume()
	{
		//continue gaming and set time
		GameLogic.m_euRaceState = EuRaceState.racing;
		GamingScenceUIMgr.instance.InactivePauseUI();
		UiPlayerGaming.bRefreshControl=true;
		GamingScenceUIMgr.instance.ActiveGamingUI();
		GamingScenceUIMgr.instance.ActiveSmallMapUI();
		//hide text of skirt of UI
		Platform.hideFeatureView();
		CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_background_game);
		//set start racing time
		GameLogic.fStartRacingTime=Time.time;
	}
	
	/// <summary>
	/// Commons the click button.
	/// </summary>
	/// <param name='baseObj'>
	/// Base object.
	/// </param>
	public override void commonClickButton(BaseButton baseObj)
	{
		m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
		switch ((EuControl)(baseObj.m_iSign))
		{
		case EuControl.enum_clickbtn_pause_resume:
			OnResume();//continue gaming and back to gaming ui
			break;
		case EuControl.enum_clickbtn_pause_restart:
		EnterStableOfCamera.bActive=true;
		SetGamingScence();
			base.gameObject.SetActiveRecursively(false);//disable current UI
			Platform.hideFeatureView();//hide text of skirt of UI
		GameLogic.m_euRaceState = EuRaceState.raceEnd;
			UnityEngine.Application.LoadLevel("ShiftScence");//agai gaming scence
			Platform.flurryEvent_TodayQuitOrRestartOnPause(ChooseLevel.m_iLevelNum+1);
			break;
		case EuControl.enum_clickbtn_pause_quit:
		UiMain.bResetDataOfCameraAndDoor=true;
		EnterStableOfCamera.bActive=true;
		EnterStableOfCamera.g_euActiveCurUi=EuEnableUI.enum_ui_level;
		base.gameObject.SetActiveRecursively(false);//disable current UI
		Platform.hideFeatureView();//hide text of skirt of UI
			GameLogic.m_euRaceState = EuRaceState.raceEnd;
			ShiftToNextScence.g_euShiftNextScence=EuShiftNextScence.enum_next_scence_ui;
			UnityEngine.Application.LoadLevel("ShiftScence");//quit gaming
			Platform.flurryEvent_TodayQuitOrRestartOnPause(ChooseLevel.m_iLevelNum+1);
			break;
		case EuControl.enum_clickbtn_change_manual:
			CFileData.bGravity = false;
			bShowText=true;
			CFileData.SaveControlSelect();
			break;
		case EuControl.enum_clickbtn_change_gravity:
			CFileData.bGravity = true;
			bShowText=true;
			CFileData.SaveControlSelect();
			break;
		case EuControl.enum_clickbtn_change_sensitive:
			CFileData.SaveGameSet(rectSensitiveBar.width/fBackgroundWidth);
			break;
		}
	}
	
	/// <summary>
	/// Sets the gaming scence.
	/// </summary>
	private	void	SetGamingScence()
	{
		if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite == EuSiteType.enum_sitetype_line
			|| LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite == EuSiteType.enum_sitetype_lineAI)
		{
			ShiftToNextScence.g_euShiftNextScence=EuShiftNextScence.enum_next_scence_game_linear;
		}
		else
		{
			ShiftToNextScence.g_euShiftNextScence=EuShiftNextScence.enum_next_scence_game_ring;
		}
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Commons the drag button.
	/// </summary>
	/// <param name='baseObj'>
	/// Base object.
	/// </param>
	public override	void commonDragButton(BaseButton baseObj)
	{
		switch ((EuControl)(baseObj.m_iSign))
		{
		case EuControl.enum_clickbtn_pause_resume:
			break;
		case EuControl.enum_clickbtn_pause_restart:
			break;
		case EuControl.enum_clickbtn_pause_quit:
			break;
		case EuControl.enum_clickbtn_change_manual:
			break;
		case EuControl.enum_clickbtn_change_gravity:
			break;
		case EuControl.enum_clickbtn_change_sensitive:
			break;
		}
	}
	
	/// <summary>
	/// Commons the leave button.
	/// </summary>
	/// <param name='baseObj'>
	/// Base object.
	/// </param>
	public override void commonLeaveButton(BaseButton baseObj)
	{
		switch ((EuControl)(baseObj.m_iSign))
		{
		case EuControl.enum_clickbtn_pause_resume:
			break;
		case EuControl.enum_clickbtn_pause_restart:
			break;
		case EuControl.enum_clickbtn_pause_quit:
			break;
		case EuControl.enum_clickbtn_change_manual:
			break;
		case EuControl.enum_clickbtn_change_gravity:
			break;
		case EuControl.enum_clickbtn_change_sensitive:
			break;
		}
	}
}
