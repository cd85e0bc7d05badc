/*
 * Builds and drives a paged level map of ten chapters with six levels each. Every page is a child
 * of transPageParent placed at local x equal to its index, and a page is shown by moving that
 * parent to minus its index. Awake builds the pages, chapter names, icon table and six fixed touch
 * buttons. Start creates the per-level widgets from saved stars and unlock state and positions the
 * map on the current chapter. Touches on the fixed buttons are turned into a level through the
 * static iCurPage, so every handler that reads it relies on page turns updating it first. Leaving
 * the screen always goes through ShiftUI, which calls an Enable method by name after a half-second
 * transition.
 */
using UnityEngine;

/// <summary>
/// IRewardCallBack is why this object is passed to SetRewardContent for the three chapter milestone
/// rewards; the step index given there comes back as the stepIndex argument of SaveRewardData.
/// </summary>
public class ChooseLevel : UI_Logic ,IRewardCallBack{
	private CAudio m_oAudio;
	
	/// <summary>
	/// pull by uninity3d
	/// </summary>
	public GameObject 	UiLevelSelectShow;
	public GameObject 	UiLevelSelectOp;
	
	private GameObject oRateUI;
	
	/// <summary>
	/// pull by path
	/// </summary>
	public Texture 		textureLock;
	/// <summary>
	/// Holds the two-digit name of the chapter at iCurPage; it is rewritten on every page turn and
	/// in LocatorCurLevel.
	/// </summary>
	public GUIText		textChpaterNum;
	/// <summary>
	/// Indexed 0 to 2 by milestone step; ProfilerCurChapterTotalStarStep shows a step's flag only
	/// after that step's reward has been claimed.
	/// </summary>
	public GameObject[] objStepFlag;
	public GameObject[] objStepBackgroundFlag;

	/// <summary>
	/// no link
	/// </summary>
	public static EuEnableUI emBackUI;							//back enabled UI
		/*when enter , init data start*/
		private GameObject[] 	arrPage;
		/// <summary>
		/// Pages sit under this transform at x = 0..9, so a local x of -n shows page n; every write
		/// to it is meant to stay within 0 to -9.
		/// </summary>
		public  Transform 		transPageParent;
		/// <summary>
		/// Parent of the six fixed touch buttons, which stay put while the pages slide underneath
		/// them.
		/// </summary>
		public 	Transform 		transLevelNumParent;
	
	    /// <summary>
	    /// lock flag image
	    /// </summary>
	    private GameObject[] 	arrPageUnLockUI;								
		
		/// <summary>
		/// lock's star <table>
		/// </summary>
		private int[]			arrPageLockStar;
		
		/// <summary>
		/// page's name <table>
		/// </summary>
		private string[] 		arrChapterName;
		
		/// <summary>
		/// Indexed [page, slot]; entries stay null for pages skipped in InitLevelData, and both
		/// refresh methods skip null entries.
		/// </summary>
		public GameObject[,]	arrSmallLevelUI;
		
		private Texture[] arrSmallIcon;
		
		private ClickButton[] curPageLesson;
		/// <summary>
		/// Created once in CloneLevelButton with signs 25 to 30; the slot a sign stands for is
		/// always sign - 25 on the page at iCurPage.
		/// </summary>
		private GUITexture[]  curPageObj;
		
		public  Texture 		textureTransparent;
		/*when enter , init data end*/
		
		
		private bool 			bResumeStart 	=	false;
		
		/// <summary>
		/// Start x of the current slide; fLength is its signed distance in pages, +1 for the
		/// previous page and -1 for the next.
		/// </summary>
		private float 			fStartPos;
		private float 			fStartTime;
		/// <summary>
		/// The slide runs x = fStartPos + 2 * fLength * elapsed, which covers exactly fLength only
		/// because 2 * 0.5 = 1; changing this value alone makes the slide stop short of or pass its
		/// target before the final snap.
		/// </summary>
		private float 			fMoveTime 		= 	0.5f;
		private float 			fLength;
		
		private ClickButton    clickbtnBack;
		private ClickButton    clickbtnDailyTask;
		private ClickButton    clickbtnPrePage;
		private ClickButton    clickbtnNextPage;
		private ClickButton    clickbtnStore;
		
		private ClickButton    clickbtnStepOne;
		private ClickButton    clickbtnStepTwo;
		private ClickButton    clickbtnStepThree;
		
		private ClickButton    clickbtnVideoAD;
	
		private const string BACK			=	"back";
		private const string DAILYTASK		=	"dailytask";
		private const string PROPAGE		=	"propage";
		private const string NEXTPAGE		=	"nextpage";
		private const string STORE			=	"store";
		
		private const string STEPONE        =   "step1";
		private const string STEPTWO        =   "step2";
		private const string STEPTHREE      =   "step3";
		
		public const string VIDEOAD			= 	"videoad";
		private GameObject objVideoLight;
		
		//integer
		public static int 		m_iLevelNum;
		/// <summary>
		/// Shared scratch value page * 6 + slot, rewritten by every loop that walks level widgets.
		/// </summary>
		private int    			iLevelIndexTmp;
		
		public  CGameData		gameDataObj;
		
		public GUIText textStar		= 	null;
		public GUIText textCoin		=	null;
		
		public GameObject oStepStar11;
		public GameObject oStepStar16;
		public GameObject oStepStar17;
		
		/// <summary>
		/// Starts true, so the first Update after Start runs RefreshLevel again; setting it from
		/// outside forces another refresh on the next frame.
		/// </summary>
		public	static bool 	bRefreshSmallLevel 	= true;
		
	//---------------------------------------------------------------------
		private bool 			bDown = false;
	
		private GUITexture[]	   	arrTextureBigMap;
		private GUITexture[]     	arrTextureIcon;
		private Rect			 	rectBigMap;
		private	Rect			 	rectIcon;
		
		private Transform[]			arrTextTitle;
		private Vector3 			vtOriTitleScale;
		
		private GUITexture[]   		arrTextureStar1;
		private Rect 				rectStar1;
		private GUITexture[]   		arrTextureStar2;
		private Rect		 		rectStar2;
		private GUITexture[]   		arrTextureStar3;
		private Rect				rectStar3;
	
		private GameObject  		oStepBox;
		private SetRewardFlagPos	m_oStepBox;
	
		public  Texture 			textureEnableFlag;
		public  Texture 			textureDisableFlag;
	
		public GameObject			oCurChapterStarCountFlag;
		public GameObject			oBackgroudnFlag;
	
		private Rect 				rectChapterStarFlag;
		/// <summary>
		/// Full width of the background star bar, read in Start; the chapter progress bar width is
		/// a fraction of it.
		/// </summary>
		private float				STAR_FLAG_LEN;
	
		/// <summary>
		/// Static, so the chosen page survives leaving and re-entering the screen; handlers keep it
		/// within 0 to 9.
		/// </summary>
		private static int 			iCurPage;
		/// <summary>
		/// Number of chapters that contain at least one unlocked level, set in Awake;
		/// RefreshSmallLevel treats pages below it as already unlocked.
		/// </summary>
		private  	int 			iCurChapter;
	
		//play middle view to locator chooseLevel map
		private static bool			bLocator;
		/// <summary>
		/// While true, touches and the back key are refused; RateTutorial clears it when there is
		/// no network.
		/// </summary>
		public static bool			bShowRateUI;
		
		public static bool 			bShowLevelOffertime ;
		private GUIText[]			arrTextRewardLevelTime;
		
		
		/// <summary>
		/// Per milestone step, true only while its reward is claimable; touches on signs 31 to 33
		/// are refused while the matching entry is false.
		/// </summary>
		private bool[] 				arrEnableOpenBox = new bool[3];
		//-------------------------------------------------------------------------------------
		//--------------Big Single data
		private static ChooseLevel _instance;
		//-------------------------------------
		
		private	float[]	   		arrXPox			=	new float[3]{0.18f,0.5f,0.815f};
		/// <summary>
		/// Column (i % 3) and row (i / 3) positions used when placing the level widgets inside a
		/// page; CloneLevelButton uses its own local arrays with different values for the fixed
		/// buttons.
		/// </summary>
		private float[]    	   		arrYPos			=	new float[2]{0.595f,0.335f};
		
		public GameObject oBackgroundRemark;
		public GameObject oTextRemark;
		
		/// <summary>
		/// Static request consumed once by ShowFirstWonReward during Start.
		/// </summary>
		public static bool bShowFirstWonReward =false;
	    //--------------------------------
		
		private void ButtonDown(int levelNum) {

			// levelNum is an absolute level index; locked levels at or past iMaxLevelNum get no
			// press effect, which also leaves bDown false so the matching ButtonUp does nothing.
			if (levelNum >= gameDataObj.iMaxLevelNum ) {
				return;
			}
			// Guards against a second press before release, which would overwrite the saved
			// originals with already shrunken values and leave the button small after ButtonUp.
			if (!bDown) {
				float factor = 0.9f;

				rectBigMap = arrTextureBigMap[levelNum].pixelInset;
				// Every inset field is scaled by 0.9, for example x 100, width 200 becomes x 90,
				// width 180; ButtonUp puts back the saved rect instead of dividing.
				arrTextureBigMap[levelNum].pixelInset = new Rect(rectBigMap.x * factor, rectBigMap.y * factor, rectBigMap.width * factor, rectBigMap.height * factor);
				
				rectIcon = arrTextureIcon[levelNum].pixelInset;
				arrTextureIcon[levelNum].pixelInset = new Rect(rectIcon.x*factor,rectIcon.y*factor,rectIcon.width*factor,rectIcon.height*factor);

				vtOriTitleScale = arrTextTitle[levelNum].localScale;
				arrTextTitle[levelNum].localScale = new Vector3(arrTextTitle[levelNum].localScale.x*0.9f,arrTextTitle[levelNum].localScale.y*0.9f,arrTextTitle[levelNum].localScale.z*0.9f);
				arrTextTitle[levelNum].localPosition = new Vector3(arrTextTitle[levelNum].localPosition.x,arrTextTitle[levelNum].localPosition.y-0.02f,arrTextTitle[levelNum].localPosition.z);
				
				rectStar1 = arrTextureStar1[levelNum].pixelInset;
				// Stars are shrunk, lifted by 0.2 inside the inset and moved up by 0.015, with
				// star2 and star3 also shifted left; ButtonUp must undo exactly these offsets.
				arrTextureStar1[levelNum].pixelInset = new Rect(rectStar1.x*factor,rectStar1.y*factor+0.2f,rectStar1.width*factor,rectStar1.height*factor);
				arrTextureStar1[levelNum].transform.localPosition = new Vector3(arrTextureStar1[levelNum].transform.localPosition.x,arrTextureStar1[levelNum].transform.localPosition.y+0.015f,arrTextureStar1[levelNum].transform.localPosition.z);
				
				rectStar2 = arrTextureStar2[levelNum].pixelInset;
				arrTextureStar2[levelNum].pixelInset = new Rect(rectStar2.x*factor,rectStar2.y*factor+0.2f,rectStar2.width*factor,rectStar2.height*factor);
				arrTextureStar2[levelNum].transform.localPosition = new Vector3(arrTextureStar2[levelNum].transform.localPosition.x-0.005f,arrTextureStar2[levelNum].transform.localPosition.y+0.015f,arrTextureStar2[levelNum].transform.localPosition.z);
				
				rectStar3 = arrTextureStar3[levelNum].pixelInset;
				arrTextureStar3[levelNum].pixelInset = new Rect(rectStar3.x*factor,rectStar3.y*factor+0.2f,rectStar3.width*factor,rectStar3.height*factor);
				arrTextureStar3[levelNum].transform.localPosition = new Vector3(arrTextureStar3[levelNum].transform.localPosition.x-0.008f,arrTextureStar3[levelNum].transform.localPosition.y+0.015f,arrTextureStar3[levelNum].transform.localPosition.z);
				
				bDown = true;

				
			}
		}
		/// <summary>
		/// Restores the one set of originals saved by ButtonDown and reverses its position offsets
		/// with the same constants, so both methods must be called with the same level index.
		/// </summary>
		private void ButtonUp(int levelNum) {
			if (bDown) {
				arrTextureBigMap[levelNum].pixelInset = rectBigMap;
				arrTextureIcon[levelNum].pixelInset   = rectIcon;
				arrTextTitle[levelNum].localScale	  = vtOriTitleScale;
				arrTextTitle[levelNum].localPosition = new Vector3(arrTextTitle[levelNum].localPosition.x,arrTextTitle[levelNum].localPosition.y+0.02f,arrTextTitle[levelNum].localPosition.z);
				
				arrTextureStar1[levelNum].pixelInset = rectStar1;
				arrTextureStar1[levelNum].transform.localPosition = new Vector3(arrTextureStar1[levelNum].transform.localPosition.x,arrTextureStar1[levelNum].transform.localPosition.y-0.015f,arrTextureStar1[levelNum].transform.localPosition.z);
				
				arrTextureStar2[levelNum].pixelInset = rectStar2;
				arrTextureStar2[levelNum].transform.localPosition = new Vector3(arrTextureStar2[levelNum].transform.localPosition.x+0.005f,arrTextureStar2[levelNum].transform.localPosition.y-0.015f,arrTextureStar2[levelNum].transform.localPosition.z);
				
				arrTextureStar3[levelNum].pixelInset = rectStar3;
				arrTextureStar3[levelNum].transform.localPosition = new Vector3(arrTextureStar3[levelNum].transform.localPosition.x+0.008f,arrTextureStar3[levelNum].transform.localPosition.y-0.015f,arrTextureStar3[levelNum].transform.localPosition.z);
				
				bDown = false;
			}
		}
		
		
		//--------------------------------------------------------------
		
		void InitData() {
			//init page lock star count
			arrPageLockStar = new int[10];
			for (int i=0; i<10; i++) {
				// The unlock requirement of a chapter is stored on its first level, so chapter i
				// reads level i * 6.
				arrPageLockStar[i] = LevelInformation.arrLevel[i*6].sUnlockStarCount;
			}
			UiLevelSelectShow.SetActiveRecursively(true);
			UiLevelSelectOp.SetActiveRecursively(true);
			
			// 60 is ten pages times six levels, and every per-level array below is indexed by the
			// absolute level number.
			int nArrLength = 60;
			arrTextureBigMap	=	new GUITexture[nArrLength];
			arrTextureIcon		=	new GUITexture[nArrLength];
			
			arrTextTitle		=   new Transform[nArrLength];
			arrTextureStar1			=   new GUITexture[nArrLength];
			arrTextureStar2		=   new GUITexture[nArrLength];
			arrTextureStar3		=   new GUITexture[nArrLength];
		}
		
		void InitLevelData() {
			arrTextRewardLevelTime = new GUIText[10];
			arrSmallLevelUI = new GameObject[10,6];	
			//init UnlockLevelUI
			Object objUnlockLevelUI = Resources.Load("UI/UI_Level/UnlockLevelUI", typeof(GameObject));
			arrPageUnLockUI  = new GameObject[10];
			string sTagTextStarCount = "textStarCount";
			string sTagIcon			 = "icon";
			
			bool bEnableSwitch = true;
		
			int nEnableChapterCount = 0;
			for (int i= 0; i<10; i++) {
				// Counts the chapters whose unlock star count is within the saved star total; this
				// is a count, not the index of the first locked chapter.
				if (LevelInformation.arrLevel[i*6].sUnlockStarCount <= CFileData.starCount) {
					nEnableChapterCount++;
				}
			}
			
			for (int curPage=0; curPage<10; curPage++) {
				//copy one page into scene
				arrPage[curPage].transform.localPosition = new Vector3(curPage,0,0);

				// Only pages from nEnableChapterCount onward get a lock overlay, and its
				// "textStarCount" child shows that page's required star count.
				if (curPage >= nEnableChapterCount) {
					//init this page is lock status
					arrPageUnLockUI[curPage] = Object.Instantiate(objUnlockLevelUI) as GameObject;
					arrPageUnLockUI[curPage].transform.parent = arrPage[curPage].transform;
					arrPageUnLockUI[curPage].transform.localPosition = Vector3.zero;
					
					foreach (Transform child in arrPageUnLockUI[curPage].transform) {
						if (sTagTextStarCount.Equals(child.name)) {
							child.gameObject.guiText.text = arrPageLockStar[curPage].ToString();
						}
					}
				
				
					
					// bEnableSwitch is only changed here and is not reset per page, so once a page
					// is found locked, every later page is skipped by the continue below and gets
					// no level widgets.
					if (LevelInformation.arrLevel[curPage*6].sUnlockStarCount <= CFileData.starCount) {
						if (arrPageUnLockUI[curPage] != null) {
							arrPageUnLockUI[curPage].SetActiveRecursively(false);
							bEnableSwitch = true;
						}
					} else {
						if (arrPageUnLockUI[curPage] != null) {
							arrPageUnLockUI[curPage].SetActiveRecursively(true);
							bEnableSwitch = false;
						}
					}
					
				}
				if (!bEnableSwitch) {
					continue;
				}
				//copy small six level into page
				for (int i=0; i<6; i++) {

					arrSmallLevelUI[curPage,i] = Object.Instantiate(Resources.Load("UI/UI_Level/level_select", typeof(GameObject))) as GameObject;
					arrSmallLevelUI[curPage,i].transform.parent = arrPage[curPage].transform;
					// Local y is remapped from the row value, for example row 0 gives (0.595 -
					// 0.2) / 0.6 = 0.658 and row 1 gives (0.335 - 0.2) / 0.6 = 0.225; z = 2 is the
					// same for all six.
					arrSmallLevelUI[curPage,i].transform.localPosition = new Vector3(arrXPox[i%3], (arrYPos[i/3]-0.2f)/0.6f , 2);
					arrSmallLevelUI[curPage,i].name = "level_"+curPage+"_"+i;
					arrSmallLevelUI[curPage,i].gameObject.SetActiveRecursively(true);
					
					iLevelIndexTmp = curPage*6+i;
					
					
					// GetComponentsInChildren includes the widget root itself, and children are
					// matched by name, so renaming parts of the level_select prefab silently drops
					// their handling.
					foreach (Transform child in arrSmallLevelUI[curPage,i].GetComponentsInChildren<Transform>()) {
						if (child.name.ToLower().Equals("leveltitle")) {
							arrTextTitle[iLevelIndexTmp] = child;
							
							// Labels are one-based, for example page 1, slot 2 is level index 8
							// and shows "Mission 9".
							child.gameObject.guiText.text = "Mission "+(curPage*6+i+1);
						} else if (child.name.ToLower().Equals("level_lock")) {
							arrTextureBigMap[iLevelIndexTmp] = child.gameObject.guiTexture;	
							if (iLevelIndexTmp>= CGameData.GetInstance().iMaxLevelNum) {
								child.gameObject.guiTexture.texture = textureLock;	
							}
						} else if (child.name.Equals("textRewardTime")) {
							// Only the sixth level of a chapter keeps its countdown text, for
							// example index 11 gives (11 + 1) / 6 - 1 = chapter 1.
							if ((iLevelIndexTmp+1)%6 == 0) {
								arrTextRewardLevelTime[(iLevelIndexTmp+1)/6-1] = child.gameObject.guiText;
							}
							
						} else if (child.name.ToLower().Equals("reardcoin")) {
							// The coin marker is hidden on every level but the sixth of each
							// chapter, and on that one too while it is locked.
							if ((iLevelIndexTmp+1)%6 != 0) {
								child.gameObject.active = false;
								continue;
							}
							if (iLevelIndexTmp>= CGameData.GetInstance().iMaxLevelNum) {
								child.gameObject.active = false;
							}
						} else if (sTagIcon.Equals(child.name)) {
							child.gameObject.guiTexture.texture = arrSmallIcon[iLevelIndexTmp];
							arrTextureIcon[iLevelIndexTmp] = child.gameObject.guiTexture;
							
							if (iLevelIndexTmp>= CGameData.GetInstance().iMaxLevelNum) {
								child.gameObject.active = false;
							}
						} else if (child.name.ToLower().StartsWith("star")) {
							// Locked levels hide every star child and register none, so the star
							// arrays keep null entries for them.
							if (iLevelIndexTmp>= CGameData.GetInstance().iMaxLevelNum) {
								child.gameObject.SetActiveRecursively(false);
								continue;
							}
							
							if (child.name.ToLower().Equals("star3")) {
								arrTextureStar3[iLevelIndexTmp] = child.gameObject.guiTexture;
							} else if (child.name.ToLower().Equals("star2")) {
								arrTextureStar2[iLevelIndexTmp] = child.gameObject.guiTexture;
							} else  {
								arrTextureStar1[iLevelIndexTmp] = child.gameObject.guiTexture;
							}
					
							// Three stars keep star1 to star3; two hide star3; one hides all but
							// star1; zero hides all; any other value leaves all of them as they
							// are.
							if (CFileData.arrLevelStar[iLevelIndexTmp] == 3) {
								continue;
							} else if (CFileData.arrLevelStar[iLevelIndexTmp] == 2) {
								if (child.name.ToLower().Equals("star3")) {
									child.gameObject.SetActiveRecursively(false);
								}
							} else if (CFileData.arrLevelStar[iLevelIndexTmp] == 1) {
								if (!child.name.ToLower().Equals("star1")) {
									child.gameObject.SetActiveRecursively(false);
								}
							} else if (CFileData.arrLevelStar[iLevelIndexTmp] == 0) {
								child.gameObject.SetActiveRecursively(false);
							}
						}else if (child.name.ToLower().Equals("levelislock")) {
							if (iLevelIndexTmp >= CGameData.GetInstance().iMaxLevelNum) {
								child.gameObject.guiText.text = "LOCK";
							} else {
								child.gameObject.active = false;
							}
						}
					}
					
				}
			}
			objUnlockLevelUI = null;
			// Dropping the prefab reference first lets UnloadUnusedAssets release it once all
			// instances have been created.
			Resources.UnloadUnusedAssets();
		}
		
		/// <summary>
		/// the method is init textureSmallIcon
		/// load it from runtime resources, for the first time
		/// </summary>
		private void  InitTexture() {
			int nArrLength = 60;
	    	arrSmallIcon		= new Texture[nArrLength];
			//----index texture by level index------
			string[] sIconIndex = new string[]{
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
				"47_52",
			};

			//save texture's index in arrSmallIcon[],
			// it will be used when arrSmallLevelUI[] draw gui texture
			
			int sLength = sIconIndex.Length;
		
			for (int i=0; i<sLength; i++) {
				//set texture
				Texture	tex = Resources.Load("Texture/SmallIcon/"+sIconIndex[i]) as Texture;
				if (tex == null) {
					// A missing texture is skipped, so its levels keep a null icon, and a level
					// listed twice keeps the last texture loaded.
					continue;
				}
				//set texture's index into global texture variable 
				string[] sLevelNumbers =sIconIndex[i].Split('_');
				for (int j=0, sTempLength=sLevelNumbers.Length; j<sTempLength; j++) {
					int index = int.Parse(sLevelNumbers[j])-1;
					// Numbers outside 1 to 60 are ignored instead of throwing.
					if (index >= 0 && index < nArrLength) {
						arrSmallIcon[index]  = tex;
					}
					
				}
			}
		}
	
		public static void ReSetCurPage() {
			// Points the page at the chapter of the level in m_iLevelNum, for example level index
			// 13 gives page 2.
			iCurPage = m_iLevelNum/6;
		}
		#region Unity3D Function ***********************************************

		public static ChooseLevel Instance {
			get {
				
				return _instance;
			}
		}

		/// <summary>
		/// Awake builds what Start depends on: arrChapterName for LocatorCurLevel, arrPage for
		/// InitLevelData, and arrSmallIcon for the level icons.
		/// </summary>
		void Awake() {
			_instance = this;
			//init page name
			InitChapterName();
			//init page count and positon
			InitPage();
			//clone button instand of level copy 
			CloneLevelButton();
				//init all icon texture index
			InitTexture();
			
			// Number of chapters holding an unlocked level, for example iMaxLevelNum 14 gives 13 /
			// 6 + 1 = 3.
			iCurChapter = (CGameData.GetInstance().iMaxLevelNum-1)/6+1;
		}
		
		void OnDestroy() {
			// Clears the static instance only if it still points here, so a newer instance that
			// has already registered is not lost.
			if (_instance == this) {
				_instance = null;
			}
		}
		
		void InitChapterName() {
			//init chapter name
			arrChapterName = new string[10];
			//names of chapter <table>
			for (int i=1; i<=10;i++) {
				if (i>=10) {
					arrChapterName[i-1] = i.ToString();
				} else {
					// Single-digit chapters get a leading zero, giving "01" to "09" and then "10".
					arrChapterName[i-1] = 0+""+i;//calculate game's chapter name
				}
			}
		}
		
		void InitPage() {
			//init page data
			arrPage = new GameObject[10];
			//page(unlockleveUI, small level)
			for (int i=0; i<10; i++) {
				arrPage[i] = new GameObject("page"+i);
				arrPage[i].transform.parent = transPageParent;
				arrPage[i].transform.localPosition = new Vector3(i,0,0);
			}
		}
		
		void CloneLevelButton() {
			curPageObj	  = new GUITexture[6];
			curPageLesson = new ClickButton[6];

			float[]	   	arrXPox			=	new float[3]{0.265f,0.5f,0.730f};
			float[]    	arrYPos			=	new float[2]{0.625f,0.365f};
			
			//clone page's level button
			Object objLevelButton = Resources.Load("UI/UI_Level/clickbtnoflevel", typeof(GUITexture));
			for (int i=0; i<6; i++) {
				curPageObj[i] = Object.Instantiate(objLevelButton) as GUITexture;
				curPageObj[i].transform.parent = transLevelNumParent;
				curPageObj[i].transform.position = new Vector3(arrXPox[i%3],arrYPos[i/3],2);
				curPageObj[i].name = "levelnum"+i;
				
				curPageLesson[i] = curPageObj[i].gameObject.AddComponent<ClickButton>();
				// Signs 25 to 30 map to slots 0 to 5 in every touch, click and leave handler
				// below.
				curPageLesson[i].m_iSign = UI_Sign.LEVEL_UI_NUMONE+i;
				commonClickbtnSet(curPageLesson[i]);
			}
		}

		// Use this for initialization
		void Start () {
			// The order matters: the level arrays must be allocated by InitData before
			// InitLevelData fills them, and gameDataObj must be set before ButtonDown,
			// RefreshCoinCount and RefreshLevel read it.
			this.m_oAudio = CUIScenceAudio.instance;
			
			InitData();
			InitLevelData();
			
			//init base interface
			Init();
			
			// Keeps the inspector inset so that only its width is overwritten later by
			// ProfilerCurChapterTotalStarStep.
			rectChapterStarFlag		=  	oCurChapterStarCountFlag.guiTexture.pixelInset;
	
			gameDataObj 		= 	CGameData.GetInstance();
			LocatorCurLevel();
			
	
			
			// Must be read before RefreshLevel and ProfilerCurChapterTotalStarStep below, which
			// scale the progress bar by it.
			STAR_FLAG_LEN		=	oBackgroudnFlag.guiTexture.pixelInset.width;
			
			DisableLeftOrRightBtn();
			
			DynamicLoadUI.instance.ActiveStepRewardUI();
			// Small phones get no step marker box; every later use checks oStepBox or m_oStepBox
			// for null.
			if (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone) {
				oStepBox = null;
				m_oStepBox = null;
			} else {
				if (DynamicLoadUI.instance != null) {
					oStepBox		= 	DynamicLoadUI.instance.objStepRewardUI;
					m_oStepBox		=	oStepBox.GetComponent<SetRewardFlagPos>();
				}
			}
			
			
			RefreshLevel();
			ProfilerCurChapterTotalStarStep();
			RateTutorial();
			
			OfferTimeTutorial();
			ShowFirstWonReward();
		}
		
		
		private void ShowFirstWonReward(){
			if (bShowFirstWonReward) {
				
				FirstWonRewardUI.bShowFirstWonReward = true;
				DynamicLoadUI.instance.ActiveFirstWonRewardUI();
				bShowFirstWonReward = false;
			}
			
		}
		
		void ProfilerCurChapterTotalStarStep() {
			// The chapter shown is the one at iCurPage; a value of 10 is pulled back to chapter 9
			// so the star loop stays within the 60 levels.
			int curChapter = iCurPage;
			int levelIndex = curChapter*6;
			
			if (curChapter >= 10) {
				levelIndex -=6;
				curChapter--;
			}
			
			int maxLevelIndex = levelIndex+6;
			
			int nTotalStar  = 0;
			for (int i=levelIndex;  i<maxLevelIndex; i++) {
				nTotalStar += CFileData.arrLevelStar[i];
			}
			
			// Multiplying by 10 * 0.1f makes the division a float one; with 12 stars and a third
			// milestone of 18 the bar fills 12 / 18 = 0.67 of STAR_FLAG_LEN, and anything past the
			// milestone is capped at a full bar.
			float fFactor = nTotalStar*10*0.1f/LevelStepRewardBox.listStarChapterStep[curChapter*3+2];
			if (fFactor > 1) {
				fFactor = 1;
			}
			
			rectChapterStarFlag.width = fFactor*STAR_FLAG_LEN;
			oCurChapterStarCountFlag.guiTexture.pixelInset = rectChapterStarFlag;
			
			// These three markers switch between enabled and disabled textures at fixed chapter
			// totals of 11, 16 and 17 stars.
			if (nTotalStar >= 11) {
				oStepStar11.guiTexture.texture= textureEnableFlag;
			}else {
				oStepStar11.guiTexture.texture= textureDisableFlag;
			}
			
			if (nTotalStar >= 16) {
				oStepStar16.guiTexture.texture= textureEnableFlag;
			}else {
				oStepStar16.guiTexture.texture= textureDisableFlag;
			}
			
			if (nTotalStar >= 17) {
				oStepStar17.guiTexture.texture= textureEnableFlag;
			}else {
				oStepStar17.guiTexture.texture= textureDisableFlag;
			}
			
			// Each step has three states: unclaimed and reached shows the enabled button and
			// allows opening; claimed (saved flag 1) hides the button and shows the done flag;
			// otherwise the button stays visible with the disabled texture.
			if (CFileData.arrChapterStepRewardFlag[curChapter,0] == 0 && nTotalStar>=LevelStepRewardBox.listStarChapterStep[curChapter*3+0] ) {
				clickbtnStepOne.guiTexture.texture = textureEnableFlag;
				if (m_oStepBox != null) {
					m_oStepBox.SetStepPos(0,clickbtnStepOne.transform.position);
				}
				arrEnableOpenBox[0] = true;
				objStepFlag[0].active = false;
				objStepBackgroundFlag[0].active = true;
				clickbtnStepOne.gameObject.active = true;
			} else if (CFileData.arrChapterStepRewardFlag[curChapter,0] == 1) {
					arrEnableOpenBox[0] = false;
					if (m_oStepBox != null) {
						m_oStepBox.DisableFlag(0);
					}
					objStepFlag[0].active = true;
					clickbtnStepOne.gameObject.active = false;	
					objStepBackgroundFlag[0].active = false;
			} else {
				clickbtnStepOne.guiTexture.texture= textureDisableFlag;
				clickbtnStepOne.gameObject.active = true;
				arrEnableOpenBox[0] = false;
				if (m_oStepBox != null) {
					m_oStepBox.DisableFlag(0);
				}
				objStepFlag[0].active = false;
				objStepBackgroundFlag[0].active = true;
			}
			
			
			// The second step also shows or hides oStepStar11, so a claimed step two hides that
			// marker even after the texture was set above.
			if (CFileData.arrChapterStepRewardFlag[curChapter,1] == 0 && nTotalStar>=LevelStepRewardBox.listStarChapterStep[curChapter*3+1] ) {
				clickbtnStepTwo.guiTexture.texture = textureEnableFlag;
				clickbtnStepTwo.gameObject.active = true;
				oStepStar11.active = true;
				if (m_oStepBox != null) {
					m_oStepBox.SetStepPos(1,clickbtnStepTwo.transform.position);
				}
				arrEnableOpenBox[1] = true;
				objStepFlag[1].active = false;
				objStepBackgroundFlag[1].active = true;
			}  else if (CFileData.arrChapterStepRewardFlag[curChapter,1] == 1) {
					arrEnableOpenBox[1] = false;
					if (m_oStepBox != null) {
						m_oStepBox.DisableFlag(1);
					}
					objStepFlag[1].active = true;
					oStepStar11.active = false;
					objStepBackgroundFlag[1].active = false;
					clickbtnStepTwo.gameObject.active = false;	
			} else {
				clickbtnStepTwo.guiTexture.texture= textureDisableFlag;
				clickbtnStepTwo.gameObject.active = true;
				oStepStar11.active = true;
				arrEnableOpenBox[1] = false;
				if (m_oStepBox != null) {
					m_oStepBox.DisableFlag(1);
				}
				objStepFlag[1].active = false;
				objStepBackgroundFlag[1].active = true;
			}
			
			
			// The third step does the same for both oStepStar16 and oStepStar17.
			if (CFileData.arrChapterStepRewardFlag[curChapter,2] == 0 && nTotalStar>=LevelStepRewardBox.listStarChapterStep[curChapter*3+2] ) {
				clickbtnStepThree.guiTexture.texture = textureEnableFlag;
				clickbtnStepThree.gameObject.active = true;
				oStepStar16.active = true;
				oStepStar17.active = true;
				if (m_oStepBox != null) {
					m_oStepBox.SetStepPos(2,clickbtnStepThree.transform.position);
				}
				arrEnableOpenBox[2] = true;
				objStepFlag[2].active = false;
				objStepBackgroundFlag[2].active = true;
			}   else if (CFileData.arrChapterStepRewardFlag[curChapter,2] == 1) {
					arrEnableOpenBox[2] = false;
					if (m_oStepBox != null) {
						m_oStepBox.DisableFlag(2);
					}
					objStepFlag[2].active = true;
					oStepStar16.active = false;
					oStepStar17.active = false;
					objStepBackgroundFlag[2].active = false;
					clickbtnStepThree.gameObject.active = false;		
			} else {
				clickbtnStepThree.guiTexture.texture= textureDisableFlag;
				clickbtnStepThree.gameObject.active = true;
				oStepStar16.active = true;
				oStepStar17.active = true;
				arrEnableOpenBox[2] = false;
				if (m_oStepBox != null) {
					m_oStepBox.DisableFlag(2);
				}
				objStepFlag[2].active = false;
				objStepBackgroundFlag[2].active = true;
			}
		}
		
		
		void LocatorCurLevel() {
			if (!bLocator) {
				// The first visit jumps to the chapter of the newest level, for example
				// maxLevelNum 14 gives (14 - 1) / 6 = page 2.
				iCurPage  = (CFileData.maxLevelNum-1)/6;
				bLocator = true;
			}
			
			if (iCurPage >= arrChapterName.Length) {
				iCurPage = arrChapterName.Length-1;
			}
			textChpaterNum.text = arrChapterName[iCurPage];
			
			// Clamping keeps the parent within the ten page slots, from 0 down to -9.
			float moveLength = -iCurPage;
			if (moveLength > 0) {
				moveLength = 0;
			} else if (moveLength < -9) {
				moveLength = -9;
			}
			transPageParent.localPosition = new Vector3(moveLength, transPageParent.localPosition.y, transPageParent.localPosition.z);
			
			int curPageIndex = (int)(Mathf.Abs(transPageParent.localPosition.x));
			
			// Deactivates every page but the shown one; TurningPage activates the target page
			// again before a slide starts.
			for (int i=0; i<arrPage.Length;i++) {
				if (curPageIndex != i) {
					arrPage[i].SetActiveRecursively(false);
				}
			}
		}
		
		void TurnPageLevel() {
			if (bResumeStart) {
				// Polled every Update while a slide runs; for example a next-page turn from x = -2
				// is at -2.5 after 0.25 s and snaps to -3 once 0.5 s have passed.
				float deltaTime = Time.time-fStartTime;
				if (deltaTime > fMoveTime) {
					//recover
					float moveLength = fStartPos+fLength;
					if (moveLength > 0) {
						moveLength = 0;
					} else if (moveLength < -9) {
						moveLength = -9;
					}
					
					transPageParent.localPosition = new Vector3(fStartPos+fLength, transPageParent.localPosition.y, transPageParent.localPosition.z);
					bResumeStart = false;
					
					ProfilerCurChapterTotalStarStep();
					
					
					// The page left behind is found from the start position, for example 2 when
					// sliding from x = -2, and is deactivated once the slide has finished.
					int curPageIndex = (int)(Mathf.Abs(fStartPos));
					if (curPageIndex >= 0 && curPageIndex < arrPage.Length) {
						arrPage[curPageIndex].SetActiveRecursively(false);
					}
					
				} else {
					float moveLength = fStartPos+2*fLength*deltaTime;
					if (moveLength > 0) {
						moveLength = 0;
					} else if (moveLength < -9) {
						moveLength = -9;
					}
					
					transPageParent.localPosition = new Vector3(moveLength, transPageParent.localPosition.y, transPageParent.localPosition.z);
				}
			}
		}
		
		public void RefreshCoinCount()	{
			textCoin.text = gameDataObj.ShowCoin();
		}
		
		
		/// <summary>
		/// refresh level status
		/// </summary>
		private void RefreshLevel() {
			// RefreshSmallLevel ends in LocatorCurLevel, so a refresh also re-centres the map and
			// hides every page except iCurPage.
			RefreshSmallLevel();
			if (oStepBox != null) {
				oStepBox.SetActiveRecursively(true);
			}
			
			Platform.showFeatureView(FeatureViewPosType.MIDDLE);
			
			RefreshCoinCount();
			textStar.text = gameDataObj.ShowStar();
			
			DisableLeftOrRightBtn();
			
			ShiftHorseOp.GetInstance().ResetOpenDoorFlag();
				
			ProfilerCurChapterTotalStarStep();
			// The shown star and coin counts are read from gameDataObj before
			// CFileData.RefreshData runs.
			CFileData.RefreshData();
		}
		
		void RateTutorial(){
			// The rate UI is instantiated on the first request and then only reactivated; without
			// a network the request is dropped so it no longer blocks input.
			if (bShowRateUI && Platform.IsConnectNetwork()) {
				if (oRateUI == null) {
					oRateUI = Instantiate(Resources.Load("UI/RateUI", typeof(GameObject))) as GameObject;
					oRateUI.name = "RateUI";
				} else {
					oRateUI.SetActiveRecursively(true);
				}
			} else {
				bShowRateUI = false;
			}
		}
		
		void OfferTimeTutorial(){
			// A one-shot request: it is saved through CFileData and cleared here, so the
			// offer-time UI shows once per request.
			if (bShowLevelOffertime) {
				DynamicLoadUI.instance.ActiveLevelOfferTimeUI();
				CFileData.SaveOfferTimeTutorial();
				bShowLevelOffertime = false;
			}
		}
		
		
		// Update is called once per frame
		void Update () {
			// While the offer-time or first-won reward UI is open, no sliding, countdown update,
			// refresh or back-key handling runs at all.
			if (DynamicLoadUI.bShowOffertimeUI|| FirstWonRewardUI.bShowFirstWonReward) {
				return;
			}
		
			
			TurnPageLevel();
			ShowRewardTime();
			
			if (bRefreshSmallLevel) {
				RefreshLevel();
				bRefreshSmallLevel = false;
			}

			// The Android back key leaves only when no rate, reward-confirm or video-ad UI is
			// waiting, and it takes the same path as the back button.
			if (!bShowRateUI &&  InputAndroidEscape() && !RewardConfirmUI.bWaitClaimReward && !DynamicLoadUI.bShowVideoADUI ) {
				Platform.hideFeatureView();
				ShiftUI("EnableBack");
				return;	
			}
			
			return;
		}
		
		private void ShowRewardTime(){
			
			// Only chapters whose reward level is already reached are updated, for example
			// maxLevelNum 14 gives chapters 0 and 1, and only those finished once show a
			// remaining-time text.
			for (int i=0, nArrCount=CFileData.maxLevelNum/6; i<nArrCount; i++) {
				if (CFileData.arrIsFinishRewardLevelOnce[i]) {
					arrTextRewardLevelTime[i].text = CFileData.GetRewardLevelRemainTime(i);
				}
			}
		}
		#endregion Unity3D Function #######################################
		
		#region UI_Logic*********************************************************
		//search gameobject
		public override void findTransform() {
			// The back, page and store buttons are matched case-insensitively, while the step and
			// video buttons must match their names exactly.
			foreach (Transform tranObj in UiLevelSelectOp.GetComponentsInChildren<Transform>()) {
				if(tranObj.gameObject.name.ToLower().Equals(BACK)) {
					clickbtnBack	=	tranObj.gameObject.AddComponent<ClickButton>();	
					clickbtnBack.m_iSign	=	UI_Sign.LEVEL_UI_BACK;
					commonClickbtnSet(clickbtnBack);
				}else if (tranObj.gameObject.name.ToLower().Equals(PROPAGE)) {
					clickbtnPrePage	=	tranObj.gameObject.AddComponent<ClickButton>();
					clickbtnPrePage.m_iSign	=	UI_Sign.LEVEL_UI_PREPAGE;
					commonClickbtnSet(clickbtnPrePage);
				}else if (tranObj.gameObject.name.ToLower().Equals(NEXTPAGE)) {
					clickbtnNextPage		=	tranObj.gameObject.AddComponent<ClickButton>();
					clickbtnNextPage.m_iSign	=	UI_Sign.LEVEL_UI_NEXTPAGE;
					commonClickbtnSet(clickbtnNextPage);
				}else if (tranObj.gameObject.name.ToLower().Equals(STORE)) {
					clickbtnStore 		=   tranObj.gameObject.AddComponent<ClickButton>();
					clickbtnStore.m_iSign	=	UI_Sign.LEVEL_UI_STORE;
					commonClickbtnSet (clickbtnStore);
				}else if (tranObj.gameObject.name.Equals(STEPONE)) {
					clickbtnStepOne 		=   tranObj.gameObject.AddComponent<ClickButton>();
					clickbtnStepOne.m_iSign	=	UI_Sign.LEVEL_UI_STEPONE;
					commonClickbtnSet (clickbtnStepOne);
				}else if (tranObj.gameObject.name.Equals(STEPTWO)) {
					clickbtnStepTwo 		=   tranObj.gameObject.AddComponent<ClickButton>();
					clickbtnStepTwo.m_iSign	=	UI_Sign.LEVEL_UI_STEPTWO;
					commonClickbtnSet (clickbtnStepTwo);
				}else if (tranObj.gameObject.name.Equals(STEPTHREE)) {
					clickbtnStepThree		=   tranObj.gameObject.AddComponent<ClickButton>();
					clickbtnStepThree.m_iSign=	UI_Sign.LEVEL_UI_STEPTHREE;
					commonClickbtnSet (clickbtnStepThree);
				}else if (tranObj.gameObject.name.Equals(VIDEOAD)) {
					clickbtnVideoAD 		=	tranObj.gameObject.AddComponent<ClickButton>();
					clickbtnVideoAD.m_iSign =	UI_Sign.VIDEO_AD;
					commonClickbtnSet (clickbtnVideoAD);
				}
			}
			
			
			// The video button needs a VideoBtn component and a sibling called "g"; when the
			// platform hides video, both objects are destroyed, and RefreshVideoBtnStatus checks
			// for null before using the button.
			objVideoLight = UiLevelSelectOp.transform.FindChild ("g").gameObject;
			clickbtnVideoAD.GetComponent<VideoBtn>().Init (objVideoLight);
			RefreshVideoBtnStatus();
			
			if (!Platform.IsShowVideoBtn()) {
				objVideoLight.SetActiveRecursively (false);
				clickbtnVideoAD.gameObject.SetActiveRecursively(false);
				Destroy (clickbtnVideoAD.gameObject);
				Destroy(objVideoLight);
			}
		}
		
		public void RefreshVideoBtnStatus(){
			if (clickbtnVideoAD != null) {
				clickbtnVideoAD.GetComponent<VideoBtn>().RefreshBunStatus ();
			}
		}
		
		public void commonClickbtnSet(ClickButton clickbtn) {
			commonClickBtnDelegateSet(clickbtn);	
		}
		
		//Drag button
		public override void commonDragButton(BaseButton baseObj) {
			// Dragging has no effect on any button.
			switch (baseObj.m_iSign) {
			case UI_Sign.LEVEL_UI_BACK:
				break;
			case UI_Sign.LEVEL_UI_PREPAGE:
				break;
			case UI_Sign.LEVEL_UI_NEXTPAGE:
				break;
			case UI_Sign.LEVEL_UI_STORE:
				break;
			case UI_Sign.LEVEL_UI_NUMONE:
				break;
			case UI_Sign.LEVEL_UI_NUMTWO:
				break;
			case UI_Sign.LEVEL_UI_NUMTHREE:
				break;
			case UI_Sign.LEVEL_UI_NUMFOUR:
				break;
			case UI_Sign.LEVEL_UI_NUMFIVE:
				break;
			case UI_Sign.LEVEL_UI_NUMSIX:
				break;
			}
		}
		//Touch button
		public override bool commonTouchButton(BaseButton baseObj) {
			// Returning false refuses the press; this happens while any overlay, reward wait or UI
			// switch is active, and for page turns at the ends or during a slide.
			if (ShiftUiWithBackground.g_bLockUI || RewardConfirmUI.bWaitClaimReward || bShowRateUI ||DynamicLoadUI.bShowOffertimeUI || FirstWonRewardUI.bShowFirstWonReward || DynamicLoadUI.bShowVideoADUI) {
				return false;
			}
			
			switch (baseObj.m_iSign) {
				case UI_Sign.VIDEO_AD://videoad
					if (!(Platform.g_bAdIsReady)){
						return false;
					}
					
				break;
				
				case UI_Sign.LEVEL_UI_BACK:

				break;
				case UI_Sign.LEVEL_UI_PREPAGE:
					if (iCurPage < 1) {
						return false;
					}
					if (bResumeStart) {
						return false;
					}
				break;
				case UI_Sign.LEVEL_UI_NEXTPAGE:
					if (iCurPage >= 9) {
						return false;
					}
					if (bResumeStart) {
						return false;
					}
				break;
				case UI_Sign.LEVEL_UI_STORE:

				break;
				case UI_Sign.LEVEL_UI_STEPONE:
					// Milestone buttons refuse presses unless ProfilerCurChapterTotalStarStep
					// marked that step as claimable, and during a page slide, before it has run
					// for the new chapter.
					if (!arrEnableOpenBox[0] || bResumeStart) {
						return false;
					}
				break;
				case UI_Sign.LEVEL_UI_STEPTWO:
					if (!arrEnableOpenBox[1] || bResumeStart) {
						return false;
					}
				break;
				case UI_Sign.LEVEL_UI_STEPTHREE:
					if (!arrEnableOpenBox[2] || bResumeStart) {
						return false;
					}
				break;
				case UI_Sign.LEVEL_UI_NUMONE:
					// Level presses only change how the button looks; the level is chosen later in
					// commonClickButton.
					ButtonDown(iCurPage*6);
					break;
				case UI_Sign.LEVEL_UI_NUMTWO:
					ButtonDown(iCurPage*6+1);
					break;
				case UI_Sign.LEVEL_UI_NUMTHREE:
					ButtonDown(iCurPage*6+2);
					break;
				case UI_Sign.LEVEL_UI_NUMFOUR:
					ButtonDown(iCurPage*6+3);
					break;
				case UI_Sign.LEVEL_UI_NUMFIVE:
					ButtonDown(iCurPage*6+4);
					break;
				case UI_Sign.LEVEL_UI_NUMSIX:
					ButtonDown(iCurPage*6+5);
					break;
			}
			
			
			
			return true;
		}
		
		public override void commonClickButton(BaseButton baseObj) {
			//------------
			//play audio effect
			if (baseObj.m_iSign == UI_Sign.LEVEL_UI_NEXTPAGE || baseObj.m_iSign == UI_Sign.LEVEL_UI_PREPAGE) {
				this.m_oAudio.PlaySound(EuAudioType.enum_type_turn_page);
				this.m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
			} else if(baseObj.m_iSign >= UI_Sign.LEVEL_UI_NUMONE && baseObj.m_iSign <=UI_Sign.LEVEL_UI_NUMSIX) {
				// Stores the absolute level in the static m_iLevelNum, for example page 2 and sign
				// 27 give 12 + 2 = 14; locked levels get no sound.
				m_iLevelNum = iCurPage*6+(baseObj.m_iSign-UI_Sign.LEVEL_UI_NUMONE);
				if( m_iLevelNum < CGameData.GetInstance().iMaxLevelNum) {
					this.m_oAudio.PlaySound(EuAudioType.enum_type_btn_wood);
				}
			} else {
				this.m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
			}
			//---------------------
			
		
			switch (baseObj.m_iSign) {
			case UI_Sign.LEVEL_UI_BACK:
				Platform.hideFeatureView();
				ShiftUI("EnableBack");
				break;
			case UI_Sign.LEVEL_UI_PREPAGE:	//back
				// iCurPage and the chapter name change at once, while the slide itself is played
				// over the following Updates by TurnPageLevel.
				iCurPage--;
				textChpaterNum.text = arrChapterName[iCurPage];
				TurningPage(1);
			
				DisableLeftOrRightBtn();
				break;
			case UI_Sign.LEVEL_UI_NEXTPAGE:	//next
				iCurPage++;
				textChpaterNum.text = arrChapterName[iCurPage];
				TurningPage(-1);
				DisableLeftOrRightBtn();
				break;
			case UI_Sign.LEVEL_UI_STORE:
				Platform.hideFeatureView();
				ShiftUI("EnableStore");
				break;
			case UI_Sign.LEVEL_UI_STEPONE:
				//get rewards
				DynamicLoadUI.instance.ActiveRewardUI();
				// Passes this object and the step index to the confirm UI; bWaitClaimReward then
				// blocks all touches and the back key until that UI clears it.
				DynamicLoadUI.instance.objRewardUI.GetComponent<RewardConfirmUI>().SetRewardContent("step reward", LevelStepRewardBox.GetRewardOfCurStep(iCurPage,0),0,this);
				RewardConfirmUI.bWaitClaimReward = true;
				break;
			case UI_Sign.LEVEL_UI_STEPTWO:
				//get rewards
				DynamicLoadUI.instance.ActiveRewardUI();
				DynamicLoadUI.instance.objRewardUI.GetComponent<RewardConfirmUI>().SetRewardContent("step reward", LevelStepRewardBox.GetRewardOfCurStep(iCurPage,1),1,this);
				RewardConfirmUI.bWaitClaimReward = true;
				break;
			case UI_Sign.LEVEL_UI_STEPTHREE:
				//get rewards

				DynamicLoadUI.instance.ActiveRewardUI();
				DynamicLoadUI.instance.objRewardUI.GetComponent<RewardConfirmUI>().SetRewardContent("step reward", LevelStepRewardBox.GetRewardOfCurStep(iCurPage,2),2,this);
				RewardConfirmUI.bWaitClaimReward = true;
				break;
			case UI_Sign.VIDEO_AD://video ad
					// The ad plays only if one is ready, and the level screen is recorded as the
					// UI that lies below the video.
					if ( Platform.g_bAdIsReady) {
						Platform.PlayAd();
						DynamicLoadUI.euBelowVideoAdUI = EuEnableUI.enum_ui_level;
					}
					break;
			default:
				break;
			}
			
			
			// Everything below handles level buttons only.
			if (baseObj.m_iSign < UI_Sign.LEVEL_UI_NUMONE || baseObj.m_iSign > UI_Sign.LEVEL_UI_NUMSIX) {
				return;
			}
			
			if (m_iLevelNum < CGameData.GetInstance().iMaxLevelNum) {	
				Platform.hideFeatureView();
				
				// The sixth level of a chapter can be replayed only while its timer is not
				// running; otherwise the remark is shown on screen for one second instead of
				// opening level info, for example level index 11 checks chapter 1.
				if ((m_iLevelNum+1)%6 == 0) {
					int curChapter = (m_iLevelNum+1)/6-1;
					if (CFileData.arrIsFinishRewardLevelOnce[curChapter]) {
						//move remark
						oBackgroundRemark.transform.position = new Vector3(0.5f,0.5f, 4.5f);
						oTextRemark.transform.position = new Vector3(0.5f,0.56f, 5f);
						Invoke("ResetRemarkPos",1f);
						return;
					} 
						ShiftUI("EnableLevelInfoUI");
				} else {
					ShiftUI("EnableLevelInfoUI");
				}
			}
			
			
	
		}
		
		
		void ResetRemarkPos(){
			// Moves the remark back off screen to x = 1.5.
			oBackgroundRemark.transform.position = new Vector3(1.5f,0.49f, 4.5f);
			oTextRemark.transform.position = new Vector3(1.5f,0.56f, 5f);
		}
		
		public void SaveRewardData(int stepIndex) {
			// stepIndex is the step 0 to 2 handed to SetRewardContent; the coins are added and
			// the step is saved as claimed before the panel is redrawn.
			CFileData.SetCoinCount(LevelStepRewardBox.GetRewardOfCurStep(iCurPage, stepIndex ));
			CFileData.SetChapterStepRewardFlag(iCurPage, stepIndex);
			arrEnableOpenBox[stepIndex] = false;
			
			if (m_oStepBox != null) {
				m_oStepBox.DisableFlag(stepIndex);
			}
			
			textCoin.text = gameDataObj.ShowCoin();
			textStar.text = gameDataObj.ShowStar();
			
			ProfilerCurChapterTotalStarStep();
		}
		
		private void DisableLeftOrRightBtn() {
			// Hides the previous-page button on page 0 and the next-page button on page 9; only on
			// pages 1 to 8 are both set visible again.
			if (iCurPage < 1) {
				clickbtnPrePage.gameObject.active = false;
			} else if (iCurPage >= 9) {
				clickbtnNextPage.gameObject.active = false;
			} else {
				clickbtnPrePage.gameObject.active = true;
				clickbtnNextPage.gameObject.active = true;
			}
		}
		
		public override void commonLeaveButton(BaseButton baseObj) {
			switch (baseObj.m_iSign) {
				case UI_Sign.LEVEL_UI_BACK:
					break;
				case UI_Sign.LEVEL_UI_PREPAGE:
					break;
				case UI_Sign.LEVEL_UI_NEXTPAGE:
					break;
				case UI_Sign.LEVEL_UI_STORE:
					break;
				case UI_Sign.LEVEL_UI_NUMONE:
					// Release uses the same iCurPage * 6 + slot index as the press, so the saved
					// originals go back to the same button.
					ButtonUp(iCurPage*6+0);
					break;
				case UI_Sign.LEVEL_UI_NUMTWO:
					ButtonUp(iCurPage*6+1);
					break;
				case UI_Sign.LEVEL_UI_NUMTHREE:
					ButtonUp(iCurPage*6+2);
					break;
				case UI_Sign.LEVEL_UI_NUMFOUR:
					ButtonUp(iCurPage*6+3);
					break;
				case UI_Sign.LEVEL_UI_NUMFIVE:
					ButtonUp(iCurPage*6+4);
					break;
				case UI_Sign.LEVEL_UI_NUMSIX:
					ButtonUp(iCurPage*6+5);
					break;
			}
		}
		
		void EnableLevelInfoUI() {
			DynamicLoadUI.instance.ActiveLevelInfoUI();
			
			
			// Each Enable method opens its target UI and deactivates this screen through
			// DynamicLoadUI.
			DynamicLoadUI.instance.InactiveLevelUI();
			
		}
		
		void EnableStore() {
			// Records this screen as the one the shop should return to.
			DynamicLoadUI.euShopPriviourUI = EuEnableUI.enum_ui_level;
			DynamicLoadUI.instance.ActiveShopWithDollarUI();
			DynamicLoadUI.instance.InactiveLevelUI();
		}
		
		void EnableBack() {
			
			// Resets the map to page 0 before leaving; iCurPage itself is static and kept for the
			// next visit.
			transPageParent.localPosition = Vector3.zero;
			
			DynamicLoadUI.instance.InactiveLevelUI();
			
			switch (emBackUI) {
			case EuEnableUI.enum_ui_main:
				ShiftHorseOp.GetInstance().SetOpenDoorFlag();
				UiMain.bRefreshData = true;
				DynamicLoadUI.instance.ActiveMainUI();
				break;
			case EuEnableUI.enum_ui_dailytask:
				UIDailyTask.bRefresh = true;
				DynamicLoadUI.instance.ActiveDailyTaskUI();
				break;
			default:
				return;
			
			}
			
		}
		
		/// <summary>
		/// length +1 turns to the previous page and -1 to the next one; the target page index is
		/// |x| - length, for example 2 - (-1) = 3 when going forward from page 2.
		/// </summary>
		void TurningPage(int length) {
			bResumeStart	=	true;
			
			fStartPos		= transPageParent.localPosition.x;
			fLength			= length;
			fStartTime 		= Time.time;
			
			int curPageIndex = (int)(Mathf.Abs(transPageParent.localPosition.x));
			curPageIndex -=length;
			if (curPageIndex >= 0 && curPageIndex < arrPage.Length) {
				// The target page is shown and refreshed before the slide, since LocatorCurLevel
				// and earlier slides left it inactive.
				arrPage[curPageIndex].SetActiveRecursively(true);
				RefreshCurPageLevel(curPageIndex);
			}
		}
		
		
		private void RefreshCurPageLevel(int pageIndex) {
			// Same per-level refresh as RefreshSmallLevel but for one page, and unlocking here
			// compares the page's required stars with CFileData.starCount.
			if (LevelInformation.arrLevel[pageIndex*6].sUnlockStarCount <= CFileData.starCount) {
				if (arrPageUnLockUI[pageIndex] != null) {
					arrPageUnLockUI[pageIndex].SetActiveRecursively(false);
				}
				
			} else {
				if (arrPageUnLockUI[pageIndex] != null) {
					arrPageUnLockUI[pageIndex].SetActiveRecursively(true);
				}
			}
			
			
			for (int i=0; i<6; i++) {
				iLevelIndexTmp = pageIndex*6+i;
				
				if (arrSmallLevelUI[pageIndex,i] == null) continue;
				foreach (Transform child in arrSmallLevelUI[pageIndex,i].GetComponentsInChildren<Transform>()) {
					 if (child.name.ToLower().StartsWith("star")) {
						if (iLevelIndexTmp>= CGameData.GetInstance().iMaxLevelNum) {						
							child.gameObject.SetActiveRecursively(false);
							continue;
						}
						if (CFileData.arrLevelStar[iLevelIndexTmp] == 3) {
							continue;
						} else if (CFileData.arrLevelStar[iLevelIndexTmp] == 2) {
							if (child.name.ToLower().Equals("star3")) {
								child.gameObject.SetActiveRecursively(false);
							}
						} else if (CFileData.arrLevelStar[iLevelIndexTmp] == 1) {
							if (!child.name.ToLower().Equals("star1")) {
								child.gameObject.SetActiveRecursively(false);
							}
						} else if (CFileData.arrLevelStar[iLevelIndexTmp] == 0) {
							child.gameObject.SetActiveRecursively(false);
						}
					}else if (child.name.ToLower().Equals("reardcoin")) {
						if ((iLevelIndexTmp+1)%6 != 0) {
							child.gameObject.active = false;
							continue;
						}
						if (iLevelIndexTmp>= CGameData.GetInstance().iMaxLevelNum) {
							child.gameObject.active = false;
						}
					} else if (child.name.Equals("icon")) {
						if (iLevelIndexTmp>= CGameData.GetInstance().iMaxLevelNum) {
							child.gameObject.active = false;
						}
					}else if (child.name.ToLower().Equals("levelislock")) {
						if (iLevelIndexTmp >= CGameData.GetInstance().iMaxLevelNum) {
							child.gameObject.guiText.text = "LOCK";
						} else {
							child.gameObject.active = false;
						}
					} 
				}
				
			}
		}
		
		private void RefreshSmallLevel() {
			for (int curPage = 0; curPage < 10; curPage++) {
				
				// Pages below iCurChapter are treated as unlocked; later pages are checked against
				// the total star count and, if still locked, are hidden with their lock overlay
				// shown and no widget refresh.
				if (curPage < iCurChapter) {
					
					if (arrPageUnLockUI[curPage] != null) {
						arrPageUnLockUI[curPage].SetActiveRecursively(false);
					}
				}else {
					if (LevelInformation.arrLevel[curPage*6].sUnlockStarCount > CGameData.GetInstance().iTotalStarCount) {
						if (arrPage[curPage] != null) {
							arrPage[curPage].SetActiveRecursively(false);
						}
						
						if (arrPageUnLockUI[curPage] != null) {
							arrPageUnLockUI[curPage].SetActiveRecursively(true);
						}
						continue;
					} 
				}
				
				
				
				for (int i=0; i<6; i++) {
					iLevelIndexTmp = curPage*6+i;
					
					if (arrSmallLevelUI[curPage,i] == null) continue;
					foreach (Transform child in arrSmallLevelUI[curPage,i].GetComponentsInChildren<Transform>()) {
						 if (child.name.ToLower().StartsWith("star")) {
							if (iLevelIndexTmp>= CGameData.GetInstance().iMaxLevelNum) {						
								child.gameObject.SetActiveRecursively(false);
								continue;
							}
							if (CFileData.arrLevelStar[iLevelIndexTmp] == 3) {
								continue;
							} else if (CFileData.arrLevelStar[iLevelIndexTmp] == 2) {
								if (child.name.ToLower().Equals("star3")) {
									child.gameObject.SetActiveRecursively(false);
								}
							} else if (CFileData.arrLevelStar[iLevelIndexTmp] == 1) {
								if (!child.name.ToLower().Equals("star1")) {
									child.gameObject.SetActiveRecursively(false);
								}
							} else if (CFileData.arrLevelStar[iLevelIndexTmp] == 0) {
								child.gameObject.SetActiveRecursively(false);
							}
						}else if (child.name.ToLower().Equals("reardcoin")) {
							if ((iLevelIndexTmp+1)%6 != 0) {
								child.gameObject.active = false;
								continue;
							}
							if (iLevelIndexTmp>= CGameData.GetInstance().iMaxLevelNum) {
								child.gameObject.active = false;
							}
						} else if (child.name.Equals("icon")) {
							if (iLevelIndexTmp>= CGameData.GetInstance().iMaxLevelNum) {
								child.gameObject.active = false;
							}
						}else if (child.name.ToLower().Equals("levelislock")) {
							if (iLevelIndexTmp >= CGameData.GetInstance().iMaxLevelNum) {
								child.gameObject.guiText.text = "LOCK";
							} else {
								child.gameObject.active = false;
							}
						} 
					}
					
				}
			}
			
			LocatorCurLevel();
		}
		
		void ShiftUI(string strFunctionName) {
			
			
			// Runs only while g_bEnableShift allows it, which prevents a second switch from
			// starting during the half-second transition.
			if (ShiftUiWithBackground.g_bEnableShift) {
				if (oStepBox != null) {
					oStepBox.SetActiveRecursively(false);
				}
				
				ShiftUiWithBackground.fStartTime 		= Time.time;
				ShiftUiWithBackground.g_bLockUI			=	true;
				
				DynamicLoadUI.instance.ActiveBlackgroundUI();
				// The argument must be the exact name of a method in this class, since Invoke
				// finds it by name; renaming EnableBack, EnableStore or EnableLevelInfoUI breaks
				// the switch with no compile error.
				Invoke(strFunctionName, 0.5f);
				ShiftUiWithBackground.g_bEnableShift = false;
				
				
			}	
		}
		#endregion UI_Logic End ***************************************************
}
