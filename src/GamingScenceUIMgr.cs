/*
 * Loads in-race UI panels from Resources on first use, parents them under this object and shows or
 * hides them on request. Every panel uses the same lazy pattern: an Active call instantiates the
 * prefab if its field is null, then switches the whole hierarchy on. The matching Inactive call
 * switches it off. For the game, end, small-map and wrong-direction panels, it then also calls a
 * Destroy method that frees the instance and unloads unused assets. That Destroy step runs only on
 * small phones, except for the store and wrong-direction panels, which are always destroyed. The
 * tutorial controller drives the chapter panels through this class's shared instance.
 */
using UnityEngine;

public class GamingScenceUIMgr : CommonLoadUI {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy only if it still points at this object, so a newer
	/// manager is not wiped by an older one being destroyed.
	/// </summary>
	public static GamingScenceUIMgr instance ; 	
	
	/// <summary>
	/// Each panel field stays null until its Active method first loads the prefab, unless it is
	/// assigned in the inspector, in which case no load happens.
	/// </summary>
	public GameObject objGamingUI ; 
	public GameObject objPauseUI ; 
	public GameObject objEndUI ; 
	public GameObject objSmallMapUI ; 
	public GameObject objOtherGamingUI ; 
	public GameObject objJumpOtherAnimationUI ; 
	public GameObject objStoreInGamingUI ; 
	public GameObject objTutorialUI ; 
	public GameObject objControlSelectUI ;
	public GameObject objPushChapterUI ;
	public GameObject objJumpChapterUI ;	
	public GameObject objRotateManualChapterUI ; 	
	public GameObject objRotateGravityChapterUI ; 	
	public GameObject objGamePresentationChapterUI ; 	
	public GameObject objUseAddSpeedToolChapterUI ; 	
	/// <summary>
	/// Created in Awake rather than lazily; the slide objects found under it are published through
	/// oSlideTopUI and oSlideBottomUI.
	/// </summary>
	private GameObject objTouchArea ; 
	public GameObject oSlideTopUI ; 
	public GameObject oSlideBottomUI ; 	
	public GameObject objWrongDirectionUI ;
	/// <summary>
	/// Makes showing and hiding the wrong-direction warning idempotent, so per-frame calls do no
	/// repeated work.
	/// </summary>
	private bool bActiveWrongDirectionUI = false ; 
	
	void Awake()
	{  
		instance = this;			
		// Caches the phone class in the inherited bSmallPhone field; the Destroy methods below
		// read CFileData directly instead.
		if( CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone ){
			bSmallPhone = true ;
		}else{
			bSmallPhone = false ;
		}
		InitTouchObject() ; 		
		
		// Builds the pause panel up front and leaves it hidden, so a later ActivePauseUI only
		// re-enables the existing instance instead of loading it mid-race.
		ActivePauseUI() ; 
		InactivePauseUI() ; 
	}
	
	private void InitTouchObject()
	{
		objTouchArea = Instantiate( Resources.Load("UI/TouchArea",typeof(GameObject)) ) as GameObject ;	
		objTouchArea.transform.parent = transform ; 
		objTouchArea.name = "TouchArea" ; 
		
		// Enumerating a Transform yields only its direct children, so slideTop and slideBottom
		// must sit directly under the TouchArea root; otherwise the two fields stay unset.
		foreach( Transform thisTran in objTouchArea.GetComponentInChildren<Transform>() ){
			if( thisTran.name.Equals( "slideTop" )){
				oSlideTopUI = thisTran.gameObject ; 
			}else if( thisTran.name.Equals("slideBottom")){
				oSlideBottomUI = thisTran.gameObject ; 
			}
		}		
	}
	
	void OnDestroy(){
		if( instance == this )
		{
			instance = null ; 
		}		
	}
	
	public void ActiveGamingUI()
	{
		
		if( objGamingUI == null ){
			objGamingUI = Instantiate( Resources.Load("UI/GamingUI",typeof(GameObject)) ) as GameObject ;	
			objGamingUI.name = "GamingUI" ;	
			objGamingUI.transform.parent = transform ;	
		}
		// Also runs when the panel already exists, so calling this again on a hidden panel simply
		// re-shows it.
		objGamingUI.SetActiveRecursively( true ) ; 		
	}
	
	public void InactiveGamingUI()
	{
		if( objGamingUI != null ){
			objGamingUI.SetActiveRecursively( false ) ; 
			// On small phones this frees the panel, so the next ActiveGamingUI loads the prefab
			// again; on other phones the hidden instance is kept for reuse.
			DestroyGamingUI();
		}
	}
	
	public void DestroyGamingUI()
	{
		if( CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone ){
			Destroy( objGamingUI ) ;
			objGamingUI = null ;
			// Unloading after Destroy lets the prefab's textures be released once nothing
			// references them; the same pair appears in every Destroy method.
			Resources.UnloadUnusedAssets() ;
		}
	}
	
	public void ActivePauseUI()
	{
		
		if( objPauseUI == null ){
			objPauseUI = Instantiate( Resources.Load("UI/PauseUI",typeof(GameObject)) ) as GameObject ;	
			objPauseUI.name = "PauseUI" ;	
			objPauseUI.transform.parent = transform ;	
		}
		objPauseUI.SetActiveRecursively( true ) ; 
	}
	
	/// <summary>
	/// Hiding the pause panel never destroys it; DestroyPauseUI must be called separately to free
	/// it.
	/// </summary>
	public void InactivePauseUI()
	{
		if( objPauseUI != null ){
			objPauseUI.SetActiveRecursively( false ) ; 
		}
	}		
	
	public void DestroyPauseUI()
	{
		if( CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone ){
			Destroy( objPauseUI ) ;
			objPauseUI = null ;
			Resources.UnloadUnusedAssets() ;
		}
	}	
	
	public void ActiveEndUI()
	{		
		if( objEndUI == null ){
			objEndUI = Instantiate( Resources.Load("UI/EndUI",typeof(GameObject)) ) as GameObject ;	
			objEndUI.name = "EndUI" ;	
			objEndUI.transform.parent = transform ;	
		}
		objEndUI.SetActiveRecursively( true ) ; 		
	}
	
	/// <summary>
	/// Same hide-then-free sequence as the game panel: on small phones the end panel is rebuilt on
	/// each ActiveEndUI.
	/// </summary>
	public void InactiveEndUI()
	{
		if( objEndUI != null ){
			objEndUI.SetActiveRecursively( false ) ;
			DestroyEndUI() ;
		}
	}
	
	public void DestroyEndUI()
	{
		if( CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone ){
			Destroy( objEndUI ) ;
			objEndUI = null ;
			Resources.UnloadUnusedAssets() ;
		}
	}
	
	
	public void ActiveSmallMapUI()
	{
		
		if( objSmallMapUI == null ){
			objSmallMapUI = Instantiate( Resources.Load("UI/SmallMapUI",typeof(GameObject)) ) as GameObject ;	
			objSmallMapUI.name = "SmallMapUI" ;	
			objSmallMapUI.transform.parent = transform ;	
		}
		objSmallMapUI.SetActiveRecursively( true ) ; 		
	}
	
	public void InactiveSmallMapUI()
	{
		if( objSmallMapUI != null ){
			objSmallMapUI.SetActiveRecursively( false ) ; 
			DestroySmallMapUI();
		}
	}
	
	public void DestroySmallMapUI()
	{
		if( CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone ){
			Destroy( objSmallMapUI ) ;
			objSmallMapUI = null ;
			Resources.UnloadUnusedAssets() ;
		}
	}
	
	
	public void ActiveOtherGamingUI()
	{		
		if( objOtherGamingUI == null ){
			objOtherGamingUI = Instantiate( Resources.Load("UI/otherGamingUI",typeof(GameObject)) ) as GameObject ;	
			objOtherGamingUI.name = "otherGamingUI" ;	
			objOtherGamingUI.transform.parent = transform ;	
		}
		objOtherGamingUI.SetActiveRecursively( true ) ; 
	}
	
	/// <summary>
	/// The other-gaming, tutorial and jump-animation panels are only hidden and are never destroyed
	/// by this class.
	/// </summary>
	public void InactiveOtherGamingUI()
	{
		if( objOtherGamingUI != null ){
			objOtherGamingUI.SetActiveRecursively( false ) ; 
		}
	}
	
	public void ActiveTutorialUI()
	{
		
		if( objTutorialUI == null ){
			objTutorialUI = Instantiate( Resources.Load("UI/TutorialUI",typeof(GameObject)) ) as GameObject ;	
			objTutorialUI.name = "TutorialUI" ;	
			objTutorialUI.transform.parent = transform ;	
		}
		objTutorialUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactiveTutorialUI()
	{
		if( objTutorialUI != null ){
			objTutorialUI.SetActiveRecursively( false ) ; 
		}
	}	
	
	public void ActiveJumpOtherAnimationUI()
	{
		
		if( objJumpOtherAnimationUI == null ){
			objJumpOtherAnimationUI = Instantiate( Resources.Load("UI/JumpOtherAnimationUi",typeof(GameObject)) ) as GameObject ;	
			objJumpOtherAnimationUI.name = "JumpOtherAnimationUi" ;	
			objJumpOtherAnimationUI.transform.parent = transform ;	
		}
		objJumpOtherAnimationUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactiveJumpOtherAnimationUI()
	{
		if( objJumpOtherAnimationUI != null ){
			objJumpOtherAnimationUI.SetActiveRecursively( false ) ; 
		}
	}	
	
	public void ActiveStoreInGamingUI()
	{
		
		if( objStoreInGamingUI == null ){
			objStoreInGamingUI = Instantiate( Resources.Load("UI/StoreInGamingUI",typeof(GameObject)) ) as GameObject ;	
			objStoreInGamingUI.name = "StoreInGamingUI" ;	
			objStoreInGamingUI.transform.parent = transform ;	
		}
		objStoreInGamingUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactiveStoreInGamingUI()
	{
		if( objStoreInGamingUI != null ){
			objStoreInGamingUI.SetActiveRecursively( false ) ; 
			// Because DestroyStoreInGamingUI has no phone check, the store panel is reloaded from
			// Resources on every show, whatever the device.
			DestroyStoreInGamingUI() ; 
		}
	}
	
	
	public void DestroyStoreInGamingUI()
	{
		Destroy( objStoreInGamingUI ) ;
		objStoreInGamingUI = null ;
		Resources.UnloadUnusedAssets() ;		
	}
	
	
	/// <summary>
	/// The tutorial chapter prefabs come from the TutorialUI folder rather than UI, and they follow
	/// the same load-once and show-or-hide pattern.
	/// </summary>
	public void ActiveControlSelectChapterUI()
	{
		
		if( objControlSelectUI == null ){
			objControlSelectUI = Instantiate( Resources.Load("TutorialUI/ControlSelectChapter",typeof(GameObject)) ) as GameObject ;	
			objControlSelectUI.name = "ControlSelectChapter" ;	
			objControlSelectUI.transform.parent = transform ;	
		}
		objControlSelectUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactiveControlSelectChapterUI()
	{
		if( objControlSelectUI != null ){
			objControlSelectUI.SetActiveRecursively( false ) ; 
		}
	}	
	
	
	public void ActivePushChapterUI()
	{
		
		if( objPushChapterUI == null ){
			objPushChapterUI = Instantiate( Resources.Load("TutorialUI/PushChapter",typeof(GameObject)) ) as GameObject ;	
			objPushChapterUI.name = "PushChapter" ;	
			objPushChapterUI.transform.parent = transform ;	
		}
		objPushChapterUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactivePushChapterUI()
	{
		if( objPushChapterUI != null ){
			objPushChapterUI.SetActiveRecursively( false ) ; 
		}
	}	
	
	
	public void ActiveJumpChapterUI()
	{
		
		if( objJumpChapterUI == null ){
			objJumpChapterUI = Instantiate( Resources.Load("TutorialUI/JumpChapter",typeof(GameObject)) ) as GameObject ;	
			objJumpChapterUI.name = "JumpChapter" ;	
			objJumpChapterUI.transform.parent = transform ;	
		}
		objJumpChapterUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactiveJumpChapterUI()
	{
		if( objJumpChapterUI != null ){
			objJumpChapterUI.SetActiveRecursively( false ) ; 
		}
	}	
	
	public void ActiveRotateManualChapterUI()
	{
		
		if( objRotateManualChapterUI == null ){
			objRotateManualChapterUI = Instantiate( Resources.Load("TutorialUI/RotateManualChapter",typeof(GameObject)) ) as GameObject ;	
			objRotateManualChapterUI.name = "RotateManualChapter" ;	
			objRotateManualChapterUI.transform.parent = transform ;	
		}
		objRotateManualChapterUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactiveRotateManualChapterUI()
	{
		if( objRotateManualChapterUI != null ){
			objRotateManualChapterUI.SetActiveRecursively( false ) ; 
		}
	}	
	
	
	public void ActiveRotateGravityChapterUI(){		
		if( objRotateGravityChapterUI == null ){
			objRotateGravityChapterUI = Instantiate( Resources.Load("TutorialUI/RotateGravityChapter",typeof(GameObject)) ) as GameObject ;	
			objRotateGravityChapterUI.name = "RotateGravityChapter" ;	
			objRotateGravityChapterUI.transform.parent = transform ;	
		}
		objRotateGravityChapterUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactiveRotateGravityChapterUI(){
		if( objRotateGravityChapterUI != null ){
			objRotateGravityChapterUI.SetActiveRecursively( false ) ; 
		}
	}	
	
	
	public void ActiveGamePresentationChapterUI(){		
		if( objGamePresentationChapterUI == null ){
			objGamePresentationChapterUI = Instantiate( Resources.Load("TutorialUI/GamePresentationChapter",typeof(GameObject)) ) as GameObject ;	
			objGamePresentationChapterUI.name = "GamePresentationChapter" ;	
			objGamePresentationChapterUI.transform.parent = transform ;	
		}
		objGamePresentationChapterUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactiveGamePresentationChapterUI(){
		if( objGamePresentationChapterUI != null ){
			objGamePresentationChapterUI.SetActiveRecursively( false ) ; 
		}
	}
	
	public void ActiveUseAddSpeedToolChapterUI(){		
		if( objUseAddSpeedToolChapterUI == null ){
			objUseAddSpeedToolChapterUI = Instantiate( Resources.Load("TutorialUI/UseAddSpeedToolChapter",typeof(GameObject)) ) as GameObject ;	
			objUseAddSpeedToolChapterUI.name = "UseAddSpeedToolChapter" ;	
			objUseAddSpeedToolChapterUI.transform.parent = transform ;	
		}
		objUseAddSpeedToolChapterUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactiveUseAddSpeedToolChapterUI(){
		if( objUseAddSpeedToolChapterUI != null ){
			objUseAddSpeedToolChapterUI.SetActiveRecursively( false ) ; 
		}
	}

	public void ActiveWrongDirectionUI(){	
		// Returns early while the warning is already showing, so the Resources load and recursive
		// activation happen once per appearance.
		if( bActiveWrongDirectionUI){
			return ; 
		}
		bActiveWrongDirectionUI = true ; 
		if( objWrongDirectionUI == null ){
			objWrongDirectionUI = Instantiate( Resources.Load("UI/WrongDirection",typeof(GameObject)) ) as GameObject ;	
			objWrongDirectionUI.name = "WrongDirection" ;	
			objWrongDirectionUI.transform.parent = transform ;	
		}
		objWrongDirectionUI.SetActiveRecursively( true ) ; 
	}
	
	public void InactiveWrongDirectionUI(){
		// Only acts after a matching ActiveWrongDirectionUI. It then destroys the warning, so each
		// new appearance reloads the prefab.
		if( !bActiveWrongDirectionUI)
			return ; 	
		bActiveWrongDirectionUI = false ; 
		if( objWrongDirectionUI != null ){
			objWrongDirectionUI.SetActiveRecursively( false ) ; 
			OnDestroyWrongDirectionUI();
		}
	}
	
	/// <summary>
	/// Unlike the other Destroy methods, this runs on every device.
	/// </summary>
	public void OnDestroyWrongDirectionUI(){		
		Destroy( objWrongDirectionUI ) ;
		objWrongDirectionUI = null ;
		Resources.UnloadUnusedAssets() ;			
	}
	
}
