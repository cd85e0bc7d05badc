/*
 * Runs the tutorial as a state machine over euActiveUI, using the shared GamingScenceUIMgr
 * instance. ActiveCurUI shows the chapter for the current state, places the highlight ring and
 * pauses the race. DisableCurUI hides that chapter, advances the state and resumes racing. The
 * bActiveUI flag forces these two calls to alternate. The order is control select, push, three
 * jump rounds, then gravity or manual rotation, chosen by CFileData.bGravity. After that, a game
 * presentation follows five seconds later. No shown code moves into the add-speed-tool state; it
 * is only reached when euActiveUI is set from outside.
 */
using UnityEngine;

public class CTutorialBaseOperation : MonoBehaviour {
	public static CTutorialBaseOperation instance ; 
	public static bool bLightUI = false ; 
	/// <summary>
	/// True means no chapter is showing, so only ActiveCurUI may act; false means only DisableCurUI
	/// may act.
	/// </summary>
	private bool bActiveUI = true ; 
	public EuCurActiveUI euActiveUI = EuCurActiveUI.enum_cur_active_ui_control_select ; 
	private string strPushRemark = string.Empty ; 	
	private string strRotate = "Follow the instruction to turn your way" ;  
	public bool bTouchJumpTutorial = false ; 
	public bool bRotateTutorial = false ; 
	public bool bGamePresentation = false ; 
	public bool bUseAddSpeedToolTutorial = false ; 
	
	private GameObject oJumpFlag = null ; 
	
	//record how many time for player to jump
	private static int iJumpTutorialCount = 0 ; 
	
	//ring effect
	private GameObject oRingParent ;
	private GameObject oParticleRing ;
	private GameObject oTxtRemark ;
	private GameObject oCameraTutorial = null ; 
	
	void Awake()
	{  
		instance = this;		
		// Throws if the RingEffect child is missing. The particle ring, text remark and tutorial
		// camera must be its direct children, or the matching fields stay null.
		oRingParent = transform.FindChild( "RingEffect" ).gameObject ; 
		iJumpTutorialCount = 0 ; 
		
		foreach( Transform child in this.oRingParent.GetComponentInChildren<Transform>() ){
			if( child.name.Equals( "particleRing" )){
				oParticleRing =  child.gameObject ; 				
			}else if( child.name.Equals( "cameraTutorial")){
				oCameraTutorial = child.gameObject ; 
			}else if( child.name.Equals( "textRemark" )){
				oTxtRemark =  child.gameObject ; 				
			}				
		}
	}
	
	void OnDestroy(){
		if( instance == this )
		{
			instance = null ; 
		}		
	}
	

	public void ActiveCurUI(){
		if( !bActiveUI){
			return ; 
		}
		bActiveUI = false ; 
		
		GamingScenceUIMgr.instance.ActiveTutorialUI() ; 
		
		switch( euActiveUI ){			
			case EuCurActiveUI.enum_cur_active_ui_push:			
				GamingScenceUIMgr.instance.ActivePushChapterUI() ; 
				oTxtRemark.guiText.text = strPushRemark ; 						
				// The button position comes back in the same normalized form that SetRingPos
				// scales by the screen size.
				SetRingPos( CPlayer.m_oInstance.oGamingUI.GetPushBtnInScreenPos() ) ;			
			break ; 
			
			case EuCurActiveUI.enum_cur_active_ui_jump:
				// Counts jump chapters shown, and DisableCurUI reads the count. On the first and
				// second rounds the state stays at jump; only after the third does it move to
				// rotation.
				iJumpTutorialCount++ ; 
				oTxtRemark.guiText.text = string.Empty ; 
				bTouchJumpTutorial = true ; 
				oParticleRing.SetActiveRecursively( false ) ; 				
				GamingScenceUIMgr.instance.ActiveJumpChapterUI() ; 
				// Stored for DisableJumpChapter, which needs at least one jump chapter to have
				// been shown.
				oJumpFlag = GamingScenceUIMgr.instance.objJumpChapterUI.transform.FindChild("JumpFlag").gameObject ; 
			break ; 
			
			case EuCurActiveUI.enum_cur_active_ui_rotate:			
				bRotateTutorial = true ; 
				GamingScenceUIMgr.instance.ActiveRotateManualChapterUI() ; 
				oTxtRemark.guiText.text = strRotate ; 
				SetRingPos( CPlayer.m_oInstance.oGamingUI.GetLeftBtnInScreenPos() ) ; 
			break ; 			
			
			case EuCurActiveUI.enum_cur_active_gravity_rotate:
				bRotateTutorial = true ;
				oParticleRing.SetActiveRecursively( false ) ; 
				oTxtRemark.guiText.text = strRotate ; 
				GamingScenceUIMgr.instance.ActiveRotateGravityChapterUI() ; 
			break ; 
			
			case EuCurActiveUI.enum_cur_active_ui_control_select:
				GamingScenceUIMgr.instance.ActiveControlSelectChapterUI() ; 
				oParticleRing.SetActiveRecursively( false ) ; 
			break ; 
			
			case EuCurActiveUI.enum_cur_active_ui_game_presentation:
				bGamePresentation = true ; 
				GamingScenceUIMgr.instance.ActiveGamePresentationChapterUI() ; 
				// The presentation chapter replaces the common tutorial panel instead of sitting
				// on top of it.
				GamingScenceUIMgr.instance.InactiveTutorialUI() ; 
			break ; 
			
			case EuCurActiveUI.enum_cur_active_ui_use_addspeedtool:			
				bUseAddSpeedToolTutorial =  true ; 
				oTxtRemark.guiText.text = string.Empty ;
				GamingScenceUIMgr.instance.ActiveUseAddSpeedToolChapterUI() ; 
				SetRingPos( CPlayer.m_oInstance.oGamingUI.GetAddSpeedToolInScreenPos() ) ;   					
			break ; 
		}
		
		// Every branch ends here, so any shown chapter freezes the race until DisableCurUI sets
		// the state back to racing.
		GameLogic.m_euRaceState = EuRaceState.racePause ; 
	}
	
	public void DisableCurUI(){
		if( bActiveUI){
			return ; 
		}
		bActiveUI = true ; 
		switch( euActiveUI ){					
			case EuCurActiveUI.enum_cur_active_ui_push:
				GamingScenceUIMgr.instance.InactivePushChapterUI() ; 
				euActiveUI = EuCurActiveUI.enum_cur_active_ui_jump ; 
			break ; 
			
			case EuCurActiveUI.enum_cur_active_ui_jump:
				GamingScenceUIMgr.instance.InactiveJumpChapterUI() ; 
				// Compares for equality, so if a fourth jump chapter somehow runs, the state stays
				// at jump.
				if( iJumpTutorialCount == 3 ){					
					if( CFileData.bGravity ){					
						euActiveUI = EuCurActiveUI.enum_cur_active_gravity_rotate ; 
					}else{
						euActiveUI = EuCurActiveUI.enum_cur_active_ui_rotate ; 
					}					
				}else{
					euActiveUI = EuCurActiveUI.enum_cur_active_ui_jump ; 
				}
				bTouchJumpTutorial = false ; 
			break ; 
			
			case EuCurActiveUI.enum_cur_active_ui_rotate:
				GamingScenceUIMgr.instance.InactiveRotateManualChapterUI() ; 
				euActiveUI = EuCurActiveUI.enum_cur_active_ui_game_presentation ; 
				// The presentation is shown after a delay instead of right away, and the rotation
				// flag is cleared only after that delay is scheduled.
				DlayShowGamePresentation() ; 
				bRotateTutorial = false ; 
			break ; 
			
			case EuCurActiveUI.enum_cur_active_gravity_rotate:
				GamingScenceUIMgr.instance.InactiveRotateGravityChapterUI() ; 
				euActiveUI = EuCurActiveUI.enum_cur_active_ui_game_presentation ; 
				DlayShowGamePresentation() ; 
				bRotateTutorial = false ; 
			break ; 
			
			case EuCurActiveUI.enum_cur_active_ui_control_select:
				GamingScenceUIMgr.instance.InactiveControlSelectChapterUI() ; 
				euActiveUI = EuCurActiveUI.enum_cur_active_ui_push ; 
			break ; 
			
			// Only the flag is cleared here; the presentation chapter panel is not hidden by this
			// method.
			case EuCurActiveUI.enum_cur_active_ui_game_presentation:
				bGamePresentation = false ; 
			break ; 
			
			case EuCurActiveUI.enum_cur_active_ui_use_addspeedtool:			
				GamingScenceUIMgr.instance.InactiveUseAddSpeedToolChapterUI() ; 
				bUseAddSpeedToolTutorial = false ; 
				break ; 
		}
		GamingScenceUIMgr.instance.InactiveTutorialUI() ; 
		GameLogic.m_euRaceState = EuRaceState.racing ; 
		// Resets the race timer, so the time spent paused on a tutorial chapter is not counted.
		GameLogic.fStartRacingTime = Time.time ; 
	}
	
	public void DlayShowGamePresentation(){
		Invoke( "ShowGamePresentation" , 5   );
	}
	
	void ShowGamePresentation(){
		// While a race is paused, the presentation waits and retries every five seconds. If
		// bActiveUI is still false when it fires, ActiveCurUI returns without showing anything.
		if( GameLogic.m_euRaceState != EuRaceState.racePause ){
			ActiveCurUI() ; 
		}else{
			DlayShowGamePresentation() ; 
		}
	}
	
	public bool IsDealCurUI( EuCurActiveUI curUI ){
		if( euActiveUI == curUI ){
			return true ; 
		}else{
			return false ; 
		}
	}
	
	private void SetRingPos( Vector3 guitexturePos ){
		
		
		// The input is a normalized screen position: (0.1, 0.2) on an 800 by 480 screen becomes
		// pixel (80, 96). The input's z is kept as the depth for ScreenToWorldPoint, and the ring
		// is then fixed at z = 3.
		Vector3 pos = guitexturePos ;
		pos.x = pos.x * Screen.width ; 
		pos.y = pos.y * Screen.height ; 	
		
		Vector3 aimPos = oCameraTutorial.camera.ScreenToWorldPoint( pos ) ; 
		aimPos.z = 3 ; 
		oParticleRing.transform.position = aimPos ; 
	}
	
	public void DisableJumpChapter()
	{		
		// Hides the jump flag and panels without changing the tutorial state or resuming the race.
		oJumpFlag.SetActiveRecursively( false ) ; 
		GamingScenceUIMgr.instance.InactiveJumpChapterUI();
		GamingScenceUIMgr.instance.InactiveTutorialUI() ;
	}
	
	public void DisableGravityRotateChapter(){
		GamingScenceUIMgr.instance.InactiveRotateGravityChapterUI();
		GamingScenceUIMgr.instance.InactiveTutorialUI() ; 
	}
	
	public void DisableManualRotateChapter(){
		GamingScenceUIMgr.instance.InactiveRotateManualChapterUI();
		GamingScenceUIMgr.instance.InactiveTutorialUI() ; 
	}
	
	public void DisablePushChpater()
	{
		GamingScenceUIMgr.instance.InactivePushChapterUI();
		GamingScenceUIMgr.instance.InactiveTutorialUI() ; 
	}
}
