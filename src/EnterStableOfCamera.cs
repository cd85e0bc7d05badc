/*
 * Places the main camera in front of the stall of the horse behind the current door and opens the
 * menu that g_euActiveCurUi names, but only when another script set bActive before this scene
 * starts. Separately, while bEndPlayAnimation is false, Update starts the intro camera clip once
 * and hides stall horses at indices from CFileData.horseCount up to 5. The clip ends when it
 * finishes or when bJumpLookStable is set. Ending fades in the background UI and, half a second
 * later, shows the main UI and shows the hidden horses again. The static flags are how other
 * scripts request either path.
 */
using UnityEngine; 

public class EnterStableOfCamera : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy only while it still points here, so a newer instance
	/// is not wiped.
	/// </summary>
	public static EnterStableOfCamera instance = null;
	public static bool bActive = false;
	public static EuEnableUI g_euActiveCurUi;
	
	public GameObject 	objLeaves;
	public CloneHorseInStable oCloneHorseManager;
	private bool bPlayLookStableAnimation = false;
	public static bool bEndPlayAnimation = true;
	private string strLookStable = "LookAtStable";
	
	public Transform[] transBarDoor;
	private Transform transBlackUI;
	
	public static bool bJumpLookStable = false;

	void Awake ()
	{
		instance = this;
		UiTitleAnimation.bPlayShowAnimation = true;
		
		// On screens narrower than 500 pixels objLeaves is destroyed and nulled, which is why
		// ActiveCurUI checks it for null.
		if ( Screen.width < 500 )
		{
			objLeaves.SetActiveRecursively(false);
			Destroy(objLeaves);
			objLeaves = null;
		}
	}
	
	void OnDestroy()
	{
		if ( instance == this )
		{
			instance = null;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		DynamicLoadUI.instance.ActiveTitleUI();
		DynamicLoadUI.instance.ActiveBlackgroundUI();
		DynamicLoadUI.instance.InactiveBlackgroundUI();
		
		if ( DynamicLoadUI.instance.objBlackgroundUI != null )
		{
			transBlackUI = DynamicLoadUI.instance.objBlackgroundUI.transform;
		}
		
		// Runs after transBlackUI is fetched, because ActiveCurUI passes it to
		// ShiftHorseOp.InitData.
		ActiveCurUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
		PlayBeginAnimation();
	}
	
	void ActiveCurUI()
	{
		if ( bActive == false )
			return;
		
		Camera.mainCamera.fieldOfView = 20f;
		Camera.mainCamera.near = 5;
		ShiftHorseOp shift = ShiftHorseOp.GetInstance();
		shift.InitData(transBarDoor, transBlackUI );
		
		// arrZ holds one stall depth per horse index, so the id from GetHorseIdInCurDoor must be 0
		// to 5.
		float[] arrZ = { 5.8f, 1.1f, -3.6f, -8.3f, -7.6f, -2.9f };
		float[] arrRotationY = { 87.5f, 267.5f };
		// 根据马的编号  设定镜头位置
		int iHorsId = shift.GetHorseIdInCurDoor();
		
		Vector3 position = new Vector3( -5.8f, 1.15f, arrZ[iHorsId] );
		Vector3 roration = new Vector3( 0.5f, 87.5f, 0 );
		
		
		// Ids 4 and 5 face from the other side: for id 4 the camera sits at (6, 1.15, -7.6) with
		// yaw 267.5, turned 180 degrees from 87.5.
		if ( iHorsId > 3 )
		{
			position.x = 6f;
			roration.y = 267.5f;
		}
		
		DynamicLoadUI.instance.InactiveTitleUI();
		
		
		Camera.mainCamera.transform.position = position;
		Camera.mainCamera.transform.eulerAngles = roration;
		
		switch( g_euActiveCurUi )
		{
			//进入游戏
		case EuEnableUI.enum_ui_main:
			DynamicLoadUI.instance.ActiveMainUI();
			UiMain.bRefreshData = true;
			
			CFileData.g_euHorseSound = EuPlaySoundInStable.enum_horse_play_sound_yes;
		break;
		//进入关卡页面
		case EuEnableUI.enum_ui_level:
			ChooseLevel.bRefreshSmallLevel = true;
			DynamicLoadUI.instance.ActiveLevelUI();
			CFileData.g_euHorseSound = EuPlaySoundInStable.enum_horse_play_sound_no;
		break;
		//进入关卡设置界面
		case EuEnableUI.enum_ui_level_info:
			// Moves to the next level, clamped so it never passes maxLevelNum - 1.
			ChooseLevel.m_iLevelNum ++;
			if ( ChooseLevel.m_iLevelNum >= CFileData.maxLevelNum )
			{
				ChooseLevel.m_iLevelNum = CFileData.maxLevelNum - 1;
			}
			
			CFileData.g_euHorseSound = EuPlaySoundInStable.enum_horse_play_sound_no;
			int iCount = ChooseLevel.m_iLevelNum + 1;
			// iCount is 1-based, so every sixth level hits this; for example, index 5 gives 6 and
			// checks reward group 0, opening the level list instead of level info.
			if ( iCount % 6 == 0 && CFileData.arrIsFinishRewardLevelOnce[ChooseLevel.m_iLevelNum / 6] == true )
			{
				ChooseLevel.bRefreshSmallLevel = true;
				DynamicLoadUI.instance.ActiveLevelUI();
			}else
			{
				ChooseLevel.ReSetCurPage();
				DynamicLoadUI.instance.ActiveLevelInfoUI();
			}
		break;
		//进入升级界面
		case EuEnableUI.enum_ui_update_horse:
			if ( ShiftHorseOp.bBuyHorseFlag )
			{
				ShiftHorseOp.Instance.SetRequireBuyHorseIndex();
			}
			UpdateHorse.bShow = true;
			DynamicLoadUI.instance.ActiveUpdateHorseUI();
			CFileData.g_euHorseSound = EuPlaySoundInStable.enum_horse_play_sound_yes;
		break;
		//选择马界面
		case EuEnableUI.enum_ui_horse_select:
			HorseSelectUI.bShow = true;
			DynamicLoadUI.instance.ActiveHorseSelectUI();
			CFileData.g_euHorseSound = EuPlaySoundInStable.enum_horse_play_sound_yes;
		break;
		default:
			UiTitleAnimation.bPlayShowAnimation = true;
			DynamicLoadUI.instance.ActiveTitleUI();
			CFileData.g_euHorseSound = EuPlaySoundInStable.enum_horse_play_sound_yes;
		break;
		}
		
		if ( objLeaves != null )
		{
			objLeaves.SetActiveRecursively(false);
		}
		
		// Cleared so the camera and menu setup runs once per request.
		bActive = false;
	}
	
	void PlayBeginAnimation()
	{
		if ( bEndPlayAnimation == true )
			return;
		
		// Guards the clip so it starts only once per intro, not every frame.
		if ( bPlayLookStableAnimation == false )
		{
			animation.Play(strLookStable);
			DynamicLoadUI.instance.ActiveJumpLookAtStable();
			
			for ( int i = CFileData.horseCount; i < 6; i ++ )
			{
				oCloneHorseManager.arrHorseInStable[i].SetActiveRecursively(false);
			}
			bPlayLookStableAnimation = true;
		}
		
		// Either the clip ends or a skip was requested; both paths reset the flags so a later
		// intro can run again.
		if ( animation.IsPlaying( strLookStable ) == false
			|| bJumpLookStable == true )
		{
			bJumpLookStable = false;
			DynamicLoadUI.instance.InactiveJumpLookAtStable();
			animation.Stop();
			ShiftUI("EnableMainUI");
			bPlayLookStableAnimation = false;
			bEndPlayAnimation = true;
		}
	}
	
	/// <summary>
	/// 1、 渐变场景
	/// 2、 激活界面
	/// </summary>
	/// <param name="strFunctionName"></param>
	void ShiftUI( string strFunctionName )
	{
		// Acts only while g_bEnableShift is true and then clears it, so repeated calls are ignored
		// until something sets it again. The target method is invoked by name, so renaming it
		// silently breaks the fade.
		if ( ShiftUiWithBackground.g_bEnableShift == true )
		{
			ShiftUiWithBackground.fStartTime = Time.time;
			ShiftUiWithBackground.g_bLockUI = true;
			DynamicLoadUI.instance.ActiveBlackgroundUI();
			Invoke( strFunctionName, 0.5f );
			ShiftUiWithBackground.g_bEnableShift = false;
		}
	}
	
	void EnableMainUI()
	{
		UIFirstPage.bPlayStartAnim = false;
		bJumpLookStable = false;
		UiMain.bResetDataOfCameraAndDoor = true;
		DynamicLoadUI.instance.ActiveMainUI();
		UiMain.bRefreshData = true;
		
		//打开藏着的模型
		for ( int i = CFileData.horseCount; i < 6; i ++ )
		{
			// Shows again the horses that PlayBeginAnimation hid when the intro started.
			oCloneHorseManager.arrHorseInStable[i].SetActiveRecursively(true);
		}
	}
}
