/*
 * Loads and saves the game's persistent player state through Unity PlayerPrefs, and keeps each
 * stored value in a public static field that the rest of the game reads and writes directly. The
 * static constructor runs once, before any member is first used. It picks a device tier from
 * screen width and memory, builds the PlayerPrefs key names for the per-level, per-horse,
 * per-chapter, per-task and reward-level arrays, and reads every value. It then runs the
 * daily-task rollover, reward-level expiry, offer countdown and level-unlock checks. The Set and
 * Save methods change a static field and write its key, and most of them call PlayerPrefs.Save at
 * once. The key arrays must be filled before any method that indexes them runs, and the
 * constructor's order ensures this.
 */
using UnityEngine;

public class CFileData : MonoBehaviour {
	
	//---宏定义
	private const int CHAPTER_STEP = 3;
	/// <summary>
	/// Equipment slots per horse, matching the four slot names used to build keys in the
	/// constructor and in ResetData.
	/// </summary>
	private const int EQUIP_COUNT  = 4;
	/// <summary>
	/// Number of daily tasks; it sizes the task key array and the claim-state array.
	/// </summary>
	public const short TASK_COUNT = 5;
	
	//---参数配置
	public static EuPhoneConfiguration euPhoneConfiguration;
	public static EuPlaySoundInStable g_euHorseSound;// 马叫声
	
	
	//--新手教学
	public static string STUTORIAL = "tutorial";
	public static bool bCompleteBaseOperationOfTutorial;
	public static string TUTORIAL_EQUIP_UP = "tutorialEquipUp";
	public static bool bCompleteEquipUpTutorial;
	
	//---获得的星星数量
	public static string STAR_COUNT = "starCount";
	public static int starCount;
	
	//---金币数量
	public static string COIN_COUNT = "coinCount";
	public static int coinCount;
	
	//---当前关卡数
	public static string MAX_LEVEL_NUM = "manLevelNum";
	public static int maxLevelNum;
	
	//---广告
	public static int adFree;

	//---每关存储的分数
	public static string[] arrLevelNum = new string[CommonData.m_iTotalLevelCount];
	/// <summary>
	/// Stars per level, 0 to 3 as SetLevelStarAndCoin enforces, read from the key at the same index
	/// of arrLevelNum ("levelNum" plus the index).
	/// </summary>
	public static int[] arrLevelStar = new int[CommonData.m_iTotalLevelCount];
	
	//---已解锁的马匹数量
	public static string HORSE_COUNT = "horseCount";
	public static int horseCount;
	
	//---加速道具数量
	private static string TOOL_ADDSPEED_COUNT = "toolAddSpeedCount";
	public  static int iToolAddSpeedCount;
	
	//---自动跳跃道具数量
	private static string TOOL_AUTOJUMP_COUNT = "toolAutoJumpCount";
	public  static int iToolAutoJumpCount;
	
	//---护盾数量
	private static string TOOL_SHIELD_COUNT = "toolShieldCount";
	public  static int iToolShieldCount;
	
	//---马匹解锁状态（已解锁，未解锁）
	private static string[] arrStrHorseUnlock = new string[6];
	/// <summary>
	/// Unlock flag for each of six horses, stored under "horseUnlock" plus the index; index 0 is
	/// forced true on load.
	/// </summary>
	public  static bool[]   arrbHorseUnlock   = new bool[6];
	
	//---章节关卡奖励
	private static string[,] arrChapterStepRewardName = new string[CommonData.m_iTotalChapterCount, CHAPTER_STEP];
	/// <summary>
	/// Holds 1 once a chapter step's reward is taken, read from keys of the form
	/// "step{chapter}_{step}".
	/// </summary>
	public  static int[,] arrChapterStepRewardFlag = new int[CommonData.m_iTotalChapterCount , CHAPTER_STEP];
	
	//---马匹的装备信息
	public static string[,] arrEquipName     = new string[6, EQUIP_COUNT];
	public static int[,]   arrEuipLevelHorse = new int[6, EQUIP_COUNT];
	
	//---是否设置手机倾斜
	public static string ISGRAVITY = "isgravity";
	public static bool   bGravity;
	
	//---音效设置
	public static string SOUND = "sound";
	public static bool bSound;
	public static string MUSIC = "music";
	public static bool bMusic;
	public static string NOTIFY = "notify";
	public static bool bNotify;
	
	//---是否关闭Flurry上报
	private static string FLURRYCLOSENOFITY = "flurryCloseNotify";
	public static bool bFlurryCloseNotify;
	
	//--滑块位置
	public static string WIDTH = "width";
	public static float sens_width;
	
	//--玩家昵称
	public static string USERNAME = "username";
	public static string strUsername;
	/// <summary>
	/// Set by RandomUserName after it loads and splits the name list, so the text asset is read
	/// only once per run.
	/// </summary>
	public static bool bLoadUsernameDB = false;
	private static string[] arrUserName = null;
	
	
	//---每日奖励
	public static string YEARDAILYBONUS  = "yearDailyBonus";
	public static int    nYearDailyBonus;
	public static string MONTHDAILYBONUS = "monthDailyBonus";
	public static int    nMonthDailyBonus;
	public static string DAYDAILYBONUS   = "dayDailyBonus";
	public static int    nDayDailyBonus;
	public static bool   bToday;
	public static string SETDAILYBONUS   = "setDailyBonus";
	/// <summary>
	/// Read by GetTodayTime; any nonzero stored value counts as true.
	/// </summary>
	public static bool   bSetDailyBonus;
	
	//---完成任务的系统日期
    private static string YEAROFTASK  = "yearOfTask";
    /// <summary>
    /// Date last seen by CheckResultCompleteTask; when it differs from today, the daily task data
    /// is reset.
    /// </summary>
    private static int    yearOfTask;
    public static string MONTHOFTASK = "monthOfTask";
    private static int    monthOfTask;
    public static string DAYOFTASK   = "dayOfTask";
    private static int    dayOfTask;

    //---今日存储相关任务的值
	public static string TODAYCOMPLETELEVEL   = "todayCompleteLevel";
	public static int    nTodayCompleteLevel;
	public static string TODAYUPDATEEQUIPTIMES = "todayUpdateEquiTimes";
	public static int    nTodayUpdateEquipTimes;
	public static string TODAYCOLLECTCOIN     = "todayCollectCoin";
	public static int    nTodayCollectCoin;
	public static string TODAYPERFECTJUMPTIMES = "todayPerfectJumpBarTimes";
	public static int    nTodayPerfectJumpBarTimes;
	public static string TODAYGAINSTAR        = "todayGainStar";
	public static int    nTodayGainStar;
	
	/// <summary>
	/// Keys "taskNum" plus the index, one per task; arrResultClaimTask holds the state read from
	/// them: 2 after SaveResultFinishClaimOfTask, 0 after a daily reset.
	/// </summary>
	public static string[] arrstrTaskNum      = new string[TASK_COUNT];
	
	//---完成任务的最终结果
	public static int[] arrResultClaimTask    = new int[TASK_COUNT];
	
	//---奖励关卡
	private static string[] arrStrFinishRewardLevelOnce = new string[10];
	/// <summary>
	/// For each of the ten reward levels, whether it was finished and is still inside its cooldown;
	/// cleared once the matching end time has passed.
	/// </summary>
	public static bool[]    arrIsFinishRewardLevelOnce  = new bool[10];
	private static string[] arrStrLastEndRewardLevelTime = new string[10];
    /// <summary>
    /// Cooldown end for each reward level in whole seconds of DateTime ticks (ticks / 10,000,000),
    /// stored as strings because PlayerPrefs has no long type.
    /// </summary>
    public static long[]    arrLastEndRewardLevelTime    = new long[10];
	//---保存offer时间
	private static string SET_START_TIME   = "setStartTime";
	private static string START_OFFER_TIME = "startOfferTime";
	/// <summary>
	/// Start of the 48-hour offer in DateTime ticks; set to 0 once the offer ends or the third
	/// horse is unlocked.
	/// </summary>
	public static long    startOfferTime;
	
	//---是否解锁第三匹马
	private static string UNLOCK_THIRD_HORSE = "unlockThirdHorse";
	public static bool bUnlockThirdHorse;
	//--是否显示offer time
	public  static bool bShowOfferTime;
	
	//--首次胜利
	private static string[] arrStrFirstWonReward = new string[CommonData.m_iTotalLevelCount];
	/// <summary>
	/// Whether each level has already given its first-win reward, stored under "firstWonReward"
	/// plus the index.
	/// </summary>
	public  static bool[]   arrFirstWonReward    = new bool[CommonData.m_iTotalLevelCount];
	
	//---更多游戏
	private static string FIRST_AWAKE_MORE_GAME = "firstAwakeMoreGame";
	public  static bool bFirstAwakeMoreGame;//是否第一次点击年度更多游戏
	private static string COMPLETE_MORE_GAME_CLICK = "CompleteMoreGameClick";
	public  static bool bCompleteMoreGameClick;//是否完成点击年度更多游戏
	
	
	private static string SHOW_RATE = "showRateUI";
	public static bool bShowRateUI;//是否显示Rate界面
	
	//---引导相关
	private static string USE_ADDSPEEDTOOL_TUTORIAL = "useAddSpeedToolTutorial";
	public static bool bUseAddSpeedToolTutorial;//加速百分比引导
	private static string OFFERTIME_TUTORIAL        = "offerTimeTutorial";
	public static bool bOfferTimeTutorial;//offer time引导
	
	//---记录马厩中上次选择马匹
	private static string LASTSELECTHORSEINDEX = "LastSelectHorseIndex";
	/// <summary>
	/// Clamped to horseCount - 1 on load and in SaveLastSelectHorseIndex.
	/// </summary>
	public static int     iLastSelectHorseIndex;
	
	//---记录是否显示了每日奖励
	private static string SHOWDAILYBONUS = "ShowDailyBonus";
	/// <summary>
	/// False only on the very first launch, when the constructor also stores the key, so later
	/// launches read true.
	/// </summary>
	public static bool bShowDailyBonus;


	
//	---构造函数
	static CFileData() {
		
		//---获取配置信息
		if(Screen.width <= 480) {
			
			// Screens 480 px wide or narrower drop to the small tier only when both graphics and
			// system memory report under 100 MB. Wider screens go by graphics memory alone: 50 MB
			// or less is small, up to 100 MB is medium, and above that is normal. E.g. a 720 px
			// width with 80 MB of graphics memory gives medium.
			if(SystemInfo.graphicsMemorySize < 100 && SystemInfo.systemMemorySize < 100) {
				euPhoneConfiguration = EuPhoneConfiguration.enum_config_smallphone;
				
			} else {
				euPhoneConfiguration = EuPhoneConfiguration.enum_config_medium;
			}
		} else {			
			
			if (SystemInfo.graphicsMemorySize <= 100) {
				
				if (SystemInfo.graphicsMemorySize <= 50) {
					euPhoneConfiguration = EuPhoneConfiguration.enum_config_smallphone;
				}else {
					euPhoneConfiguration = EuPhoneConfiguration.enum_config_medium;
				}
			} else {
				euPhoneConfiguration = EuPhoneConfiguration.enum_config_normal;
			}
		}

		// Runs before the other Platform calls made further down the constructor.
		Platform.Init();

		//---是否展示每日奖励
		if(PlayerPrefs.GetInt(SHOWDAILYBONUS, 0) == 0) {

			bShowDailyBonus = false;
			// The key is written at once, so only this one launch sees the first-launch value.
			PlayerPrefs.SetInt(SHOWDAILYBONUS, 1);
			PlayerPrefs.Save();
			
		} else {
			
			bShowDailyBonus = true;
		}

		//---More Game处理
		DealMoreGameAwake();
		//---Rate 处理显示
		if(PlayerPrefs.GetInt(SHOW_RATE, 0) == 0) {
			//---显示Rate界面
			bShowRateUI = true;
			
		} else {
			// Stays false on every launch after SetShowRateUI has stored 1.
			bShowRateUI = false;
		}

		//---存储start offer time
		if(PlayerPrefs.GetInt(SET_START_TIME, 0) == 0) {
			
			// Runs on first launch only: it records the offer start as the current tick count,
			// stored as a string, and reports one owned horse.
			PlayerPrefs.SetInt(SET_START_TIME, 1);
			PlayerPrefs.SetString(START_OFFER_TIME, System.DateTime.Now.Ticks.ToString());
			Platform.flurryEvent_ownHorseCount(1);
			PlayerPrefs.Save();
		}

		//---数据初始化---
		if(PlayerPrefs.GetInt(STUTORIAL, 0) == 0) {
						
			bCompleteBaseOperationOfTutorial = false;
			
		} else {
			
			bCompleteBaseOperationOfTutorial = true;
		}
		
		if(PlayerPrefs.GetInt(TUTORIAL_EQUIP_UP, 0) == 0) {
			
			bCompleteEquipUpTutorial = false;
			
		} else {
			
			bCompleteEquipUpTutorial = true;
		}
		
		
		starCount = PlayerPrefs.GetInt(STAR_COUNT, 0);
		
		int iGetPlatformCoins = Platform.GetCoins();
		// A result of -1 falls back to the locally stored count; any other value from Platform
		// overrides the local one.
		if( iGetPlatformCoins == -1 ) {
			
			coinCount = PlayerPrefs.GetInt(COIN_COUNT, 0);
			
		} else {
			
			coinCount = iGetPlatformCoins;
		}
		
		//---获取存储的今天任务时刻相关的值
		GetTodayTime();
		
		// Defaults to 1. SetLevelNum treats index maxLevelNum - 1 as the last reached level and
		// index maxLevelNum as the next one to unlock.
		maxLevelNum = PlayerPrefs.GetInt(MAX_LEVEL_NUM, 1);
		
		for(int i = 0; i < CommonData.m_iTotalLevelCount; ++i) {
			
			arrLevelNum[i]  = "levelNum" + i;
			arrLevelStar[i] = PlayerPrefs.GetInt(arrLevelNum[i], 0);
		}
		
		// Defaults to 1, matching the first horse that is always unlocked.
		horseCount = PlayerPrefs.GetInt(HORSE_COUNT, 1);
		
		//---仅将道具数量存储到本地，其他道具需要走Tango
		iToolAddSpeedCount = PlayerPrefs.GetInt(TOOL_ADDSPEED_COUNT, 0);
		iToolAutoJumpCount = PlayerPrefs.GetInt(TOOL_AUTOJUMP_COUNT, 0);
		iToolShieldCount   = PlayerPrefs.GetInt(TOOL_SHIELD_COUNT, 0);
		
		//---获取马匹解锁状态信息
		for(int i = 0; i < 6; ++i) {
			
			arrStrHorseUnlock[i] = "horseUnlock" + i;
			
			if(PlayerPrefs.GetInt(arrStrHorseUnlock[i], 0) == 0) {
				
				arrbHorseUnlock[i] = false;
				
			} else {
				
				arrbHorseUnlock[i] = true;
			}
		}
		arrbHorseUnlock[0] = true;///< 第一匹马永远可用
		
		//---获取章节关卡的奖励情况
		string strChapterStepReward = "step";
		
		for(int i = 0; i < CommonData.m_iTotalChapterCount; ++i) {
			
			for(int j = 0; j < CHAPTER_STEP; ++j) {
				
				// E.g. chapter 2, step 1 gives the key "step2_1".
				arrChapterStepRewardName[i, j] = strChapterStepReward + i + "_" + j;
				
				arrChapterStepRewardFlag[i, j] = PlayerPrefs.GetInt(arrChapterStepRewardName[i, j], 0);
			}
		}
		
		//---获取马匹的装备情况
		string[] strEquipName = { "rein", "saddle", "shoe", "whip" };
		
		for(int i = 0; i < 6; ++i) {
			
			for(int j = 0; j < EQUIP_COUNT; ++j) {
				
				// E.g. horse 1, slot 2 gives the key "1_shoe".
				arrEquipName[i, j] = i + "_" + strEquipName[j];
				
				arrEuipLevelHorse[i, j] = PlayerPrefs.GetInt(arrEquipName[i, j], 0);
			}
		}
		
		//----初始化是否设置地体感
		if ( PlayerPrefs.GetInt( ISGRAVITY, 1 ) != 0 ){
			
			// Any nonzero value turns tilt control on, and so does a missing key, which reads as
			// 1.
			bGravity = true;
		} else {
			
			bGravity = false;
		}
		
		//---音效设置
		int nSoundState = 1;
		nSoundState = PlayerPrefs.GetInt(SOUND, 1);
		bSound = (nSoundState == 0)?false:true;
		
		nSoundState = 1;
		// With no stored value, music defaults to off on screens narrower than 500 px and to on
		// otherwise; a stored value always wins.
		if(Screen.width < 500) {
			
			nSoundState = PlayerPrefs.GetInt(MUSIC, 0);
		} else {
			
			nSoundState = PlayerPrefs.GetInt(MUSIC, 1);
		}
		bMusic = (nSoundState == 0)?false:true;
		
		nSoundState = PlayerPrefs.GetInt(NOTIFY, 1);
		// Notify is on only for a stored 1, whereas sound and music treat any nonzero value as on.
		bNotify = (nSoundState == 1)?true:false;
		
		sens_width = PlayerPrefs.GetFloat ( WIDTH, 0.714f );
		
		//----获取保存的玩家昵称
		strUsername = PlayerPrefs.GetString(USERNAME, USERNAME);
		
		//---获取存储的年月日
		yearOfTask  = PlayerPrefs.GetInt(YEAROFTASK,  2015);
		
		// Missing date keys default to 1 January 2015, so on a fresh install the stored date
		// differs from today and CheckResultCompleteTask resets the daily data.
		monthOfTask = PlayerPrefs.GetInt(MONTHOFTASK, 1   );
		
		dayOfTask   = PlayerPrefs.GetInt(DAYOFTASK,   1   );
		
		// Today's counters are read before CheckResultCompleteTask, so it can zero them if the
		// stored date is stale.
		nTodayCompleteLevel    = PlayerPrefs.GetInt(TODAYCOMPLETELEVEL, 0);
		
		nTodayUpdateEquipTimes = PlayerPrefs.GetInt(TODAYUPDATEEQUIPTIMES, 0);
		
		nTodayCollectCoin      = PlayerPrefs.GetInt(TODAYCOLLECTCOIN, 0);
		
		nTodayGainStar         = PlayerPrefs.GetInt(TODAYGAINSTAR, 0);
		
		nTodayPerfectJumpBarTimes = PlayerPrefs.GetInt(TODAYPERFECTJUMPTIMES, 0);
		
		//---获取今日任务的领取状态
		for(short i = 0; i < CFileData.TASK_COUNT; ++i) {
			
			// The task keys must exist before CheckResultCompleteTask runs, because
			// ClearTodayTaskData writes through them.
			arrstrTaskNum[i]     = "taskNum" + i;
			
			arrResultClaimTask[i] = PlayerPrefs.GetInt(arrstrTaskNum[i], 0);
		}
		//---判断是否需要刷新今日任务的领取状态
		CheckResultCompleteTask();
		
		//---获取每个奖励关卡的是否胜利过以及第一次胜利结束的时间
		for(int i = 0; i < 10; ++i) {
			
			arrStrFinishRewardLevelOnce[i] = "finishRewardLevel" + i;
			
			if(PlayerPrefs.GetInt(arrStrFinishRewardLevelOnce[i], 0) == 0) {
				
				arrIsFinishRewardLevelOnce[i] = false;
				
			} else {
				
				arrIsFinishRewardLevelOnce[i] = true;
			}
			
			arrStrLastEndRewardLevelTime[i] = "lastendRewardLevelTime" + i;
			
			string strLastEndRewardLevelTime = PlayerPrefs.GetString(arrStrLastEndRewardLevelTime[i], "0");
			// A missing key parses as 0; long.Parse throws on stored text that is not an integer.
			arrLastEndRewardLevelTime[i] = long.Parse(strLastEndRewardLevelTime);
		}
		// Runs after the loop so that each finished flag is checked against its loaded end time.
		RefreshData();
		
		//---检测是否解锁第三匹马--记录offer时间
		if(PlayerPrefs.GetInt(UNLOCK_THIRD_HORSE, 0) == 0) {
			
			bUnlockThirdHorse = false;
			// A missing start key defaults to now. CheckOfferTime's string is discarded; the call
			// is made for its side effects of setting bShowOfferTime and ending an offer older
			// than 48 hours.
			startOfferTime    = long.Parse(PlayerPrefs.GetString(START_OFFER_TIME, System.DateTime.Now.Ticks.ToString()));
			CheckOfferTime();
		} else {
			
			bUnlockThirdHorse = true;
		}
		
		//---获取每关的首次通关奖励标识
		for(int i = 0; i < CommonData.m_iTotalLevelCount; ++i) {
			
			arrStrFirstWonReward[i] = "firstWonReward" + i;
			
			if(PlayerPrefs.GetInt(arrStrFirstWonReward[i], 0) == 0) {
				
				arrFirstWonReward[i] = false;
				
			} else {
				
				arrFirstWonReward[i] = true;
			}
		}
		
		//------加速百分比的引导
		if(PlayerPrefs.GetInt(USE_ADDSPEEDTOOL_TUTORIAL, 0) == 0) {
			
			bUseAddSpeedToolTutorial = false;
			
		} else {
			
			bUseAddSpeedToolTutorial = true;
		}
		
		//---offer time的引导
		if(PlayerPrefs.GetInt(OFFERTIME_TUTORIAL, 0) == 0) {
			
			bOfferTimeTutorial = false;
			
		} else {
			
			bOfferTimeTutorial = true;
		}
		
		//---记录马厩中上次选择马匹索引
		iLastSelectHorseIndex = PlayerPrefs.GetInt(LASTSELECTHORSEINDEX, 0);
		if(iLastSelectHorseIndex >= horseCount) {///< 解锁的马匹数量发生变化
			
			// E.g. a stored index of 3 with horseCount 2 becomes 1; this relies on horseCount
			// having been read above.
			iLastSelectHorseIndex = horseCount - 1;
		}
		
		//---关闭flurry数据上报
		if(PlayerPrefs.GetInt(FLURRYCLOSENOFITY, 1) == 1) {
			
			// A missing key reads as 1, so the flag stays true until SetFlurryCloseNofity stores
			// 0.
			bFlurryCloseNotify = true;
			
		} else {
			
			bFlurryCloseNotify = false;
		}
		
		// Runs last because it needs maxLevelNum and arrLevelStar loaded.
		CheckMaxLevelNum();
	}
	
	
	//---获取存储的今天任务时刻相关的值
	private static void GetTodayTime() {
		
		// Reads the date the daily bonus was last set; the defaults match the task date defaults.
		nYearDailyBonus    = PlayerPrefs.GetInt(YEARDAILYBONUS,  2015);
		nMonthDailyBonus   = PlayerPrefs.GetInt(MONTHDAILYBONUS, 1   );
		nDayDailyBonus     = PlayerPrefs.GetInt(DAYDAILYBONUS,   1   );
		int nSetDailyBonus = PlayerPrefs.GetInt(SETDAILYBONUS, 0);
		bSetDailyBonus     = (nSetDailyBonus == 0)?false:true;
	}
	/** @brief 设置每日奖励标识 */
	public static void SetDailyBonusNotification() {
		
		// Writes today's date only when the date read at startup differs from today. SetTodayTime
		// writes PlayerPrefs only and does not update the n*DailyBonus fields.
		if(CFileData.nYearDailyBonus  == System.DateTime.Now.Year
		   &&CFileData.nMonthDailyBonus == System.DateTime.Now.Month
			 &&CFileData.nDayDailyBonus   == System.DateTime.Now.Day) {
			
			return;
		}
		
		SetTodayTime();
	}
	///< 设置每日奖励奖励的时间
	public static void SetTodayTime() {
		
		PlayerPrefs.SetInt(YEARDAILYBONUS,  System.DateTime.Now.Year );
		PlayerPrefs.SetInt(MONTHDAILYBONUS, System.DateTime.Now.Month);
		PlayerPrefs.SetInt(DAYDAILYBONUS,   System.DateTime.Now.Day );
		PlayerPrefs.Save();
	}
	
	
	//---检测最大关卡
	public static void CheckMaxLevelNum() {
		
		// Acts only when maxLevelNum is a multiple of 6 and below the level total. It then calls
		// SetLevelNum if the level at index maxLevelNum - 1 has stars; e.g. maxLevelNum 6 checks
		// arrLevelStar[5]. The clamp handles a maxLevelNum of 0, which also passes the modulo
		// test.
		if(CFileData.maxLevelNum % 6 != 0) {
			return;
		}
		
		if(CFileData.maxLevelNum >= CommonData.m_iTotalLevelCount) {
			return;
		}
				
		int nLevel = CFileData.maxLevelNum - 1;
		nLevel = (nLevel >= 0)?nLevel:0;
		if(CFileData.arrLevelStar[nLevel] > 0) {
			
			SetLevelNum();
		}
	}
	//---随机用户名称
	public static void RandomUserName() {
		
		// The name list is loaded and split on newlines only on the first call; later calls pick
		// from the cached array. Random.Range with int bounds excludes the upper bound, so each
		// index of the array can be chosen. This method does not call PlayerPrefs.Save itself.
		if(!bLoadUsernameDB) {
			
			//---加载资源
			TextAsset binAsset = Resources.Load("Data/username") as TextAsset;
			string strText = binAsset.text;
			Resources.UnloadAsset(binAsset);
			arrUserName = strText.Split('\n');
			bLoadUsernameDB = true;
		}
		
		strUsername = arrUserName[Random.Range(0, arrUserName.Length)];
		PlayerPrefs.SetString(USERNAME, CFileData.strUsername);
	}
	
	
	//---开始标识首次点击年度更多游戏
	private static void DealMoreGameAwake() {
		
		// The key holds 0 before the first launch sets it, 1 afterwards, and 3 after
		// ClickMoreGame. With 3, neither branch runs and bFirstAwakeMoreGame keeps its default of
		// false. The constructor calls this before it reads USERNAME, so a name picked here on
		// first launch is the one strUsername ends up with.
		int nFlag = PlayerPrefs.GetInt(FIRST_AWAKE_MORE_GAME, 0);
		
		if(nFlag == 1) {///< 已完成点击
			
			bFirstAwakeMoreGame = true;
			
		} else if(nFlag == 0) {///< 首次进来
			
			bFirstAwakeMoreGame = false;
			
			PlayerPrefs.SetInt(FIRST_AWAKE_MORE_GAME, 1);
			
			//---随机用户名称
			RandomUserName();

			PlayerPrefs.Save();
		}
		
		
		//---判断是否完成更多游戏的点击
		if(PlayerPrefs.GetInt(COMPLETE_MORE_GAME_CLICK, 0) == 0) {
			
			bCompleteMoreGameClick = false;
		
		} else {
			
			bCompleteMoreGameClick = true;
		}
	}
	//---点击更多游戏处理
	/** @brief 点击更多游戏处理 */
	public static void ClickMoreGame() {
		
		// Has effect only while bFirstAwakeMoreGame is true. Storing 3 means that on later
		// launches DealMoreGameAwake matches neither 0 nor 1 and leaves the flag false.
		if(bFirstAwakeMoreGame) {///< 已经第一次唤醒
			
			PlayerPrefs.SetInt(FIRST_AWAKE_MORE_GAME,   3);
			
			PlayerPrefs.SetInt(COMPLETE_MORE_GAME_CLICK, 1);
			bCompleteMoreGameClick = true;
			
			PlayerPrefs.Save();
		}
	}
	
	
	///< 设置显示Rate界面
	public static void SetShowRateUI() {
		
		// Storing 1 makes the constructor set bShowRateUI false on later launches too.
		bShowRateUI = false;
		PlayerPrefs.SetInt(SHOW_RATE, 1);
		
		PlayerPrefs.Save();
	}
	
	///< 设置第一次唤醒
	public static void SetFirstAwake() {
		
		// Storing 0 makes the next launch take DealMoreGameAwake's first-launch branch again,
		// which also picks a new random name.
		bFirstAwakeMoreGame = false;
		
		PlayerPrefs.SetInt(FIRST_AWAKE_MORE_GAME, 0);
		
		PlayerPrefs.Save();
	}
	
	//---设置获得第三匹马匹
	public static void SetUnlockThirdHorse() {
		
		// Ends the offer: a stored start of "0" is read back as tick 0 on a later launch, but the
		// constructor skips the offer check whenever UNLOCK_THIRD_HORSE is set.
		bUnlockThirdHorse = true;
		PlayerPrefs.SetInt(UNLOCK_THIRD_HORSE, 1);
		
		
		bShowOfferTime  = false;
		PlayerPrefs.SetString(START_OFFER_TIME, "0");
		
		PlayerPrefs.Save();
	}
	
	//获取offer time
	public static string GetOfferTime() {
		
		return "Offer Time : " + OfferTime();
	}
	public static string OfferTime() {
		// Elapsed time since startOfferTime in ticks. At 48 hours or more the offer ends: the
		// start is stored as 0, the flags are cleared, any open shop UI refreshes, and an empty
		// string is returned. Otherwise the countdown is built as 47 - hours, 59 - minutes and 59
		// - seconds.
		System.TimeSpan curspan = new System.TimeSpan(System.DateTime.Now.Ticks - startOfferTime);
		if(curspan.TotalHours >= 48){
			PlayerPrefs.SetString(START_OFFER_TIME, "0");
			PlayerPrefs.Save();
			bShowOfferTime = false;
			UiMain.bResetData = true;
			
			if(ShopWithToolUI.instance != null) {
				
				ShopWithToolUI.instance.RefreshUI();
			}
			
			if(ShopWithDollarUi.instance != null) {
				
				ShopWithDollarUi.instance.RefreshUI();
			}
			
			return string.Empty;
		}

		bShowOfferTime = true;
		// E.g. 40 elapsed hours give 47 - 40 = 7, padded to "07"; 10 hours 30 minutes 0 seconds
		// elapsed give "37:29:59" with no padding.
		string h = (47 - (int)curspan.TotalHours).ToString();
		if((int)curspan.TotalHours>37)
			h = "0" + h;

		string m = (59 - curspan.Minutes).ToString();
		if(curspan.Minutes >= 50)
			m = "0" + m;
		string s = ( 59 - curspan.Seconds).ToString();
		if(curspan.Seconds >= 50)
			s = "0" + s;
		return h + ":" + m + ":" + s;	
	}
	//--offer time 格式 Offer 47:04:56
	public static string CheckOfferTime()
	{
		// An expired offer yields "Offer " followed by an empty countdown.
		return "Offer " + OfferTime();	
	}
	/** @brief 刷新数据 */
	public static void RefreshData() {
		
		// Seconds since tick zero, the same unit that SaveEndRewardLevel stores. Any finished
		// reward level whose end time has passed is cleared in memory and in PlayerPrefs.
		long lCurrentTime = System.DateTime.Now.Ticks/10000000;///< 当前时刻
		for(int i = 0; i < 10; ++i) {
			
			if(arrIsFinishRewardLevelOnce[i]) {
				
				long lDValue = arrLastEndRewardLevelTime[i] - lCurrentTime;
				
				if(lDValue < 0) {///< 时间到了
					
					arrIsFinishRewardLevelOnce[i] = false;
					PlayerPrefs.SetInt(arrStrFinishRewardLevelOnce[i], 0);
				}
			}
		}
		
		PlayerPrefs.Save();
	}
	/** @brief 获取奖励关卡倒计时 */
	public static string GetRewardLevelRemainTime(int id) {
		
		// Returns an empty string for an index outside 0..9 or for a level that is not cooling
		// down. A level whose cooldown has passed is cleared and saved here as well.
		if(id < 0 || id >=  10) {
			
			return string.Empty;
		}
		
		
		if(!arrIsFinishRewardLevelOnce[id]) {
			
			return string.Empty;
		}
		
		
		//---当前时刻
		long lCurrentTime = System.DateTime.Now.Ticks/10000000;
		long lDValue = arrLastEndRewardLevelTime[id] - lCurrentTime;
		
		if(lDValue < 0L) {
			
			arrIsFinishRewardLevelOnce[id] = false;
			PlayerPrefs.SetInt(arrStrFinishRewardLevelOnce[id], 0);
			
			PlayerPrefs.Save();
			
			return string.Empty;
		}
		
		System.TimeSpan curspan = new System.TimeSpan(lDValue * 10000000);
		
		  // Hours are prefixed with a literal "0" and minutes and seconds are not padded; e.g. 5 h
		  // 3 min 7 s remaining gives "05:3:7".
		  return "0" + curspan.Hours + ":" + curspan.Minutes + ":" + curspan.Seconds;
	}
	//---记录当前服务器的当前时间
	public static void RecordServerTimeWithRewardLevel() {
		
		// Does nothing without a network. Otherwise it fills any finished level whose end time is
		// still 0 with Platform.lServerTime, in memory only.
		if(!Platform.IsConnectNetwork()) {
			return;
		}
		
		for(int i = 0; i < 10; ++i) {
			
			if(arrIsFinishRewardLevelOnce[i] && arrLastEndRewardLevelTime[i] == 0L) {
				
				arrLastEndRewardLevelTime[i] = Platform.lServerTime;
			}
		}
		
		PlayerPrefs.Save();
	}
	/** @brief 保存结束的奖励关卡 */
	public static void SaveEndRewardLevel(int rewardLevelIndex) {
		
		if(rewardLevelIndex < 0 || rewardLevelIndex >= 10) {
			
			return;
		}
		
		// The end time is now in seconds plus 21600 s, i.e. six hours ahead; e.g. a current value
		// of 1000 seconds is stored as 22600.
		long lCurrentTime = (System.DateTime.Now.Ticks/10000000) + 21600L;///< 当前时间
		arrLastEndRewardLevelTime[rewardLevelIndex] = lCurrentTime;

		PlayerPrefs.SetString(arrStrLastEndRewardLevelTime[rewardLevelIndex], lCurrentTime.ToString());
		
		arrIsFinishRewardLevelOnce[rewardLevelIndex] = true;
		PlayerPrefs.SetInt(arrStrFinishRewardLevelOnce[rewardLevelIndex], (arrIsFinishRewardLevelOnce[rewardLevelIndex])?1:0);
		
		PlayerPrefs.Save();
	}
	
	//获取指定任务类型的当前数值
	public static int GetValueOfTaskType(EmTaskType taskType) {
		
		switch (taskType) {
		case EmTaskType.em_type_collect_coin_count:
			return CFileData.nTodayCollectCoin;
			
		case EmTaskType.em_type_complete_level_count:
			return CFileData.nTodayCompleteLevel;
			
		case EmTaskType.em_type_gain_star_count:
			return CFileData.nTodayGainStar;
			
		case EmTaskType.em_type_perfect_jump_bar_times:
			return CFileData.nTodayPerfectJumpBarTimes;
			
		case EmTaskType.em_type_update_equip_times:
			return CFileData.nTodayUpdateEquipTimes;
			
		// Any task type not listed reads as 0.
		default:
			return 0;
		}
	}
	
	//记录完成任务实际
	public static void SaveResultFinishClaimOfTask(int indexItem) {
		
		// Ignores indexes outside 0..TASK_COUNT-1; a valid index is marked with state 2 and saved
		// at once.
		if(indexItem < 0 || indexItem >= TASK_COUNT) {
			return;
		}
		
		CFileData.arrResultClaimTask[indexItem] = 2;
		PlayerPrefs.SetInt(CFileData.arrstrTaskNum[indexItem], CFileData.arrResultClaimTask[indexItem]);
		PlayerPrefs.Save();
	}
	
	//---记录通过关卡数量
	public static void SaveTodayCompleteLevel() {
		// Callers change the static counter first; this method and the four below only persist its
		// current value.
		PlayerPrefs.SetInt(TODAYCOMPLETELEVEL, nTodayCompleteLevel);
		PlayerPrefs.Save();
	}
	
	//---记录更新马具次数
	public static void SaveTodayUpdateEquipTimes() {
		PlayerPrefs.SetInt(TODAYUPDATEEQUIPTIMES, nTodayUpdateEquipTimes);
		PlayerPrefs.Save();
	}
	
	//---记录收集金币总数
	public static void SaveTodayCollectCoin() {
		PlayerPrefs.SetInt(TODAYCOLLECTCOIN, nTodayCollectCoin);
		PlayerPrefs.Save();
	}
	
	//---记录Barrage次数
	public static void SaveTodayJumpBarTimes() {
		PlayerPrefs.SetInt(TODAYPERFECTJUMPTIMES, nTodayPerfectJumpBarTimes);
		PlayerPrefs.Save();
	}
	
	//---记录获得星星的总数
	public static void SaveTodayGainStar() {
		PlayerPrefs.SetInt(TODAYGAINSTAR, nTodayGainStar);
		PlayerPrefs.Save();
	}
	
	/** @brief 判断是否为闰年 */
	public static bool IsLeap(int year) {
		
		// Gregorian rule: e.g. 2000 is leap, 1900 is not, 2024 is.
		if(year % 400 == 0 || (year % 4 == 0 && year % 100 != 0)) {
			return true;
		}
		
		return false;
	}
	//---判断今日任务的领取状态
	private static void CheckResultCompleteTask() {
		
		// If the stored task date equals today, nothing changes. Otherwise today's date is stored
		// and all of today's counters and claim states are zeroed before a single Save.
		int iCurMonth = System.DateTime.Now.Month;
		int iCurDay   = System.DateTime.Now.Day;
		int iCurYear  = System.DateTime.Now.Year;
		
		//---出现跨年
		if(yearOfTask == iCurYear          
		   &&monthOfTask == iCurMonth
		   &&dayOfTask == iCurDay) {
			
			return;
		} 

		PlayerPrefs.SetInt(CFileData.YEAROFTASK,  iCurYear);
		PlayerPrefs.SetInt(CFileData.MONTHOFTASK, iCurMonth);
		PlayerPrefs.SetInt(CFileData.DAYOFTASK,   iCurDay);


		//---清零处理
		ClearTodayTaskData();
		
		PlayerPrefs.Save();
	}
	
	//---清理今日存储的任务数据
	private static void ClearTodayTaskData() {
		
		// Writes through the arrstrTaskNum keys, so these must be built first; PlayerPrefs.Save is
		// left to the caller.
		CFileData.nTodayCompleteLevel = 0;
		PlayerPrefs.SetInt(CFileData.TODAYCOMPLETELEVEL, nTodayCompleteLevel);
		
		CFileData.nTodayUpdateEquipTimes = 0;
		PlayerPrefs.SetInt(CFileData.TODAYUPDATEEQUIPTIMES, nTodayUpdateEquipTimes);
		
		CFileData.nTodayGainStar = 0;
		PlayerPrefs.SetInt(CFileData.TODAYGAINSTAR, nTodayGainStar);
		
		CFileData.nTodayPerfectJumpBarTimes = 0;
		PlayerPrefs.SetInt(CFileData.TODAYPERFECTJUMPTIMES, nTodayPerfectJumpBarTimes);
		
		CFileData.nTodayCollectCoin = 0;
		PlayerPrefs.SetInt(CFileData.TODAYCOLLECTCOIN, nTodayCollectCoin);
		
		//---清理今日任务领取奖励的标识
		for(int i = 0; i < CFileData.TASK_COUNT; ++i) {
			
			CFileData.arrResultClaimTask[i] = 0;
			PlayerPrefs.SetInt(CFileData.arrstrTaskNum[i], CFileData.arrResultClaimTask[i]);
		}
	}
	
	//---记录当天任务完成情况
	public static void SaveCompleteTaskData(int[] arrCompleteFlag, int YearTask, int monthTask, int dayTask) {
		
		// Stores the given date as the task date, so CheckResultCompleteTask treats that date as
		// already handled.
		PlayerPrefs.SetInt(CFileData.YEAROFTASK,  YearTask);
		PlayerPrefs.SetInt(CFileData.MONTHOFTASK, monthTask);
		PlayerPrefs.SetInt(CFileData.DAYOFTASK,   dayTask);

		PlayerPrefs.Save();
	}
	
	//---设置当前马匹的匹数
	public static void SetHorseCount(int count) {
		
		// Accepts 0 through 6 only; out-of-range values leave horseCount unchanged.
		if(count < 0 || count > 6) {
			return;
		}

		horseCount = count;
		PlayerPrefs.SetInt(HORSE_COUNT, count);
		PlayerPrefs.Save();
	}
	
	//---设置加速道具
	public static void SetAddSpeedCount(int count) {
		
		// The count is added to the current total, so a negative count spends tools.
		iToolAddSpeedCount += count;
		PlayerPrefs.SetInt(TOOL_ADDSPEED_COUNT, iToolAddSpeedCount);
		PlayerPrefs.Save();
	}
	
	//---设置自动跳跃
	public static void SetAutoJumpCount(int count) {
		
		iToolAutoJumpCount += count;
		PlayerPrefs.SetInt(TOOL_AUTOJUMP_COUNT, iToolAutoJumpCount);
		PlayerPrefs.Save();
	}
	
	//---设置护盾
	public static void SetShieldCount(int count) {
		
		iToolShieldCount += count;
		PlayerPrefs.SetInt(TOOL_SHIELD_COUNT, iToolShieldCount);
		PlayerPrefs.Save();
	}
	
	//---设置金币
	public static void  SetCoinCount(int count) {
		
		// The count is added, so a negative value spends coins. PlayerPrefs is written only when
		// Platform.SetCoins returns false.
		coinCount += count;
		
		if(!Platform.SetCoins(CFileData.coinCount)) {///< 非Tango平台
			
			PlayerPrefs.SetInt(COIN_COUNT, coinCount);
			PlayerPrefs.Save();
		}
	}
	
	//---保存初见第一次通关的奖励物品
	public static void SaveFirstWonReward(EuFirstWinTool firstWinTool, int count) {
		
		// Routes the reward to the matching tool counter; any other tool value is ignored.
		switch (firstWinTool) {
		case EuFirstWinTool.enum_tool_addSpeed:

			SetAddSpeedCount(count);
			break;
			
		case EuFirstWinTool.enum_tool_autoJump:

			SetAutoJumpCount(count);
			break;
			
		case EuFirstWinTool.enum_tool_shield:

			SetShieldCount(count);
			break;

		default:
			break;
		}
	}
	
	//---设置关卡星星和金币
	public static void SetLevelStarAndCoin(int levelNum, int star, int coin) {
		
		// Rejects negative coins and stars outside 0..3. levelNum must be a valid index into
		// arrLevelStar, arrFirstWonReward and LevelInformation.arrLevel.
		if(coin < 0 || star < 0 || star > 3) {
			return;
		}
		
		coinCount += coin;
		
		// PlayerPrefs.Save is deferred to the end of the method, so every write here is flushed
		// together.
		if(!Platform.SetCoins(coinCount)) {
			
			PlayerPrefs.SetInt(COIN_COUNT, coinCount);
		}
		
		if(star > 0) {
			
			// Any result with at least one star counts as a completion, even a replay with no
			// improvement.
			++nTodayCompleteLevel;///< 通过次数
			SaveTodayCompleteLevel();
		}
		
		//---当前获得的星星数大于已经存储的星星数量
		if(arrLevelStar[levelNum] < star) {
			
			//---初见第一次通过本关的奖励道具
			if(!arrFirstWonReward[levelNum]) {
				
				// The first-win reward UI is shown only when the level defines a tool count above
				// 0, but the level is marked as rewarded either way.
				if(LevelInformation.arrLevel[levelNum].sToolCount > 0) {
					
					ChooseLevel.bShowFirstWonReward = true;
					
					FirstWonRewardUI.InitRewardToolCount(LevelInformation.arrLevel[levelNum].euFirstWinTool,
					                                     LevelInformation.arrLevel[levelNum].sToolCount);
				}
				
				
				
				arrFirstWonReward[levelNum] = true;
				PlayerPrefs.SetInt(arrStrFirstWonReward[levelNum], 1);
			}
			
			//---FlurryEvent处理当前关卡赢取的星星总数
			Platform.flurryEvent_TodayLevelWonWithStarCount(levelNum + 1, star);
			
			//---数据记录
			nTodayGainStar += star - arrLevelStar[levelNum];
			SaveTodayGainStar();
			
			starCount += star - arrLevelStar[levelNum];//---总的星星
			PlayerPrefs.SetInt(STAR_COUNT, starCount);
			
			//---FlurryEvent上报
			Platform.flurryEvent_TotalStar(starCount);
			
			arrLevelStar[levelNum] = star;
			arrLevelStar[levelNum] = star;
			PlayerPrefs.SetInt(arrLevelNum[levelNum], star);
			
			//---设置当前所处关卡
			SetLevelNum();
		}
		
		PlayerPrefs.Save();
	}
	
	///< 设置当前关卡数
	public static void SetLevelNum() {
		
		// Advances maxLevelNum by at most one per call, when the total star count meets the next
		// level's unlock requirement and the last reached level has stars. The result is clamped
		// to the level total and written without PlayerPrefs.Save.
		if(LevelInformation.arrLevel == null) {
			
			LevelInformation.Init();
		}
		
		if(maxLevelNum >= LevelInformation.arrLevel.Length) {
			return;
		}
		
		//---星星数足够
		if(starCount >= LevelInformation.arrLevel[maxLevelNum].sUnlockStarCount
		   &&arrLevelStar[maxLevelNum - 1] > 0) {
			//---FlurryEvent关卡解锁
			Platform.flurryEvent_LevelUnlock(maxLevelNum);

			++maxLevelNum;
		}
		
		if(maxLevelNum > CommonData.m_iTotalLevelCount) {
			maxLevelNum = CommonData.m_iTotalLevelCount;
		}
		
		PlayerPrefs.SetInt(MAX_LEVEL_NUM, maxLevelNum);
	}
	
	//---马匹装备升级
	public static void SetEquipLevelOfHorse(int horseIndex, EQUIP_NAME equipName) {
		
		// Persists the level currently held in arrEuipLevelHorse when it lies in 0..5; the method
		// itself does not change the level or call PlayerPrefs.Save.
		int iLevel = CFileData.arrEuipLevelHorse[horseIndex, (int)equipName];
		
		if(iLevel > 5 || iLevel < 0) {
			return;
		}


		PlayerPrefs.SetInt(arrEquipName[horseIndex, (int)equipName], iLevel);
	}
	
	//---章节关卡奖励
	public static void SetChapterStepRewardFlag(int chapter, int step) {
		
		// Out-of-range chapter or step indexes are ignored.
		if(chapter < 0 || chapter >= CommonData.m_iTotalChapterCount || step < 0 || step >= CHAPTER_STEP) {
			return;
		}
		
		arrChapterStepRewardFlag[chapter, step] = 1;
		PlayerPrefs.SetInt(arrChapterStepRewardName[chapter, step], 1);
		PlayerPrefs.Save();
	}
	
	
	
	//---保存游戏设置
	public static void SaveGameSet(float width) {
						
		// Persists the current settings fields as 1 or 0 and stores the given slider width in
		// sens_width first.
		PlayerPrefs.SetString(USERNAME, strUsername);
		
		if(bSound) {
			
			PlayerPrefs.SetInt(SOUND, 1);
		} else {
			
			PlayerPrefs.SetInt(SOUND, 0);
		}
		
		if(bMusic) {
			
			PlayerPrefs.SetInt(MUSIC, 1);
		} else {
			
			PlayerPrefs.SetInt(MUSIC, 0);
		}
		
		if(bNotify) {
			
			PlayerPrefs.SetInt(NOTIFY, 1);
		} else {
			
			PlayerPrefs.SetInt(NOTIFY, 0);
		}
		
		sens_width = width;
		PlayerPrefs.SetFloat ( WIDTH, sens_width );

		if ( bGravity ){
			
			PlayerPrefs.SetInt ( ISGRAVITY, 1 );
		} else {
			
			PlayerPrefs.SetInt ( ISGRAVITY, 0 );
		}
		
		PlayerPrefs.Save();
	}
	
	
	//---清理数据
	public static void ResetData() {
		
		// Writes default values to PlayerPrefs only; the static fields keep their current values,
		// and the constructor reads the keys only once per run.
		PlayerPrefs.SetInt(MUSIC						, 0);
		PlayerPrefs.SetInt(SOUND						, 1);
		PlayerPrefs.SetInt(STUTORIAL					, 0);
		PlayerPrefs.SetInt(TUTORIAL_EQUIP_UP			, 0);
		PlayerPrefs.SetInt(STAR_COUNT					, 0);
		PlayerPrefs.SetInt(COIN_COUNT					, 0);
		PlayerPrefs.SetInt(MAX_LEVEL_NUM				, 1);
		PlayerPrefs.SetInt(TOOL_ADDSPEED_COUNT			, 0);
		PlayerPrefs.SetInt(TOOL_AUTOJUMP_COUNT			, 0);
		PlayerPrefs.SetInt(TOOL_SHIELD_COUNT			, 0);
		PlayerPrefs.SetInt(NOTIFY						, 1);
		PlayerPrefs.SetInt(FLURRYCLOSENOFITY			, 1);
		
		for(int i = 0; i < arrLevelNum.Length; ++i) {
			
			PlayerPrefs.SetInt(arrLevelNum[i], 0);
		}
		
		PlayerPrefs.SetInt(HORSE_COUNT, 1);
		
		for(int i = 0; i < 6; ++i) {
			
			for(int j = 0; j < EQUIP_COUNT; ++j) {
				
				PlayerPrefs.SetInt(arrEquipName[i, j], 0);
			}
		}
		
		string[] strEquipName = { "rein", "saddle", "shoe", "whip" };
		for(int i = 0; i < 6; ++i) {
			
			for(int j = 0; j < EQUIP_COUNT; ++j) {
				
				arrEquipName[i, j] = i + "_" + strEquipName[j];
				
				PlayerPrefs.SetInt(arrEquipName[i, j], 0);
			}
		}
		
		for(int i = 0; i < CommonData.m_iTotalChapterCount; ++i) {
			
			for(int j = 0; j < CHAPTER_STEP; ++j) {
				PlayerPrefs.SetInt(arrChapterStepRewardName[i, j], 0);
			}
		}
		
		PlayerPrefs.SetInt(ISGRAVITY, 0);
		
		PlayerPrefs.SetInt(YEAROFTASK, 2015);
		PlayerPrefs.SetInt(MONTHOFTASK, 1);
		PlayerPrefs.SetInt(DAYOFTASK, 1);
		
		PlayerPrefs.SetInt(TODAYCOLLECTCOIN, 0);
		PlayerPrefs.SetInt(TODAYCOMPLETELEVEL, 0);
		PlayerPrefs.SetInt(TODAYUPDATEEQUIPTIMES, 0);
		PlayerPrefs.SetInt(TODAYPERFECTJUMPTIMES, 0);
		PlayerPrefs.SetInt(TODAYGAINSTAR, 0);
		
		// Clearing these makes the next launch restart the offer clock and show the offer again.
		PlayerPrefs.SetInt(SET_START_TIME, 0);
		PlayerPrefs.SetInt(UNLOCK_THIRD_HORSE, 0);
		
		for(int i = 0; i < arrStrHorseUnlock.Length; ++i) {
			PlayerPrefs.SetInt(arrStrHorseUnlock[i], 0);
		}
		
		for(int i = 0; i < arrStrFinishRewardLevelOnce.Length; ++i) {
			
			PlayerPrefs.SetInt(arrStrFinishRewardLevelOnce[i], 0);
			PlayerPrefs.SetString(arrStrLastEndRewardLevelTime[i], "0");
		}
		
		PlayerPrefs.SetInt(USE_ADDSPEEDTOOL_TUTORIAL, 0);
		PlayerPrefs.SetInt(OFFERTIME_TUTORIAL, 0);
		
		PlayerPrefs.SetInt(LASTSELECTHORSEINDEX, 0);
		
		//---重置是否第一次通关的标识
		for(int i = 0; i < CommonData.m_iTotalLevelCount; ++i) {
			
			PlayerPrefs.SetInt(arrStrFirstWonReward[i], 0);
		}
		
		// Storing 0 makes the next launch behave as a first launch for the daily bonus flag.
		PlayerPrefs.SetInt(SHOWDAILYBONUS, 0);
		
		PlayerPrefs.Save();
	}
	
	//---保存加速tips提示
	public static void SaveUseAddSpeedToolTutorial() {
		
		bUseAddSpeedToolTutorial = true;
		PlayerPrefs.SetInt(USE_ADDSPEEDTOOL_TUTORIAL, 1);
		
		PlayerPrefs.Save();
	}
	
	//---保存offer time 引导
	/** @brief 保存offer time 引导 */
	public static void SaveOfferTimeTutorial() {
		
		bOfferTimeTutorial = true;
		PlayerPrefs.SetInt(OFFERTIME_TUTORIAL, 1);
		
		PlayerPrefs.Save();
	}
	
	//---保存之前上次选中马匹的索引
	/** @brief 保存之前上次选中马匹的索引 */
	public static void SaveLastSelectHorseIndex(int iCurHorseIndex) {
		
		//---超过最多拥有的马匹匹数
		if(iCurHorseIndex >= CFileData.horseCount) {
			
			// An index past the owned horses is clamped; e.g. 4 with horseCount 2 becomes 1. With
			// horseCount 0 the result is -1, and nothing is stored.
			iCurHorseIndex = CFileData.horseCount - 1;
		}
		
		if(iCurHorseIndex >= 0) {

			CFileData.iLastSelectHorseIndex = iCurHorseIndex;
			PlayerPrefs.SetInt(CFileData.LASTSELECTHORSEINDEX, iCurHorseIndex);
			
			PlayerPrefs.Save();
		}
	}
	
	//---保存跳跃模式（手机摇晃，点击屏幕）
	public static void SaveControlSelect() {	
		
		if ( bGravity ){
			
			PlayerPrefs.SetInt ( ISGRAVITY, 1 );
		} else {
			
			PlayerPrefs.SetInt ( ISGRAVITY, 0 );
		}
		
		PlayerPrefs.Save();
	}
	
	
	//---保存基础操作完成了
	public static void SaveCompleteBaseOperationTutorial() {
		
		bCompleteBaseOperationOfTutorial = true;
		PlayerPrefs.SetInt(STUTORIAL, 1);
		
		PlayerPrefs.Save();
	}

	//---保存装备升级完成了
	public static void SaveCompleteEquipUpTutorial() {
		
		bCompleteEquipUpTutorial = true;
		PlayerPrefs.SetInt(TUTORIAL_EQUIP_UP, 1);
		
		PlayerPrefs.Save();
	}
	
	//---解锁马匹
	public static void SaveUnlockHorse(int unlockHorseIndex) {
		
		if(unlockHorseIndex < 0 || unlockHorseIndex >= 6) {
			return;
		}
		
		// Out-of-range and already unlocked horses are ignored, so horseCount cannot be raised
		// twice for the same horse.
		if(arrbHorseUnlock[unlockHorseIndex]) {
			return;
		}
		
		// Unlocking horse index 2 ends the offer by zeroing its start time.
		if(unlockHorseIndex == 2) {
			string strZero = "0";
			startOfferTime = long.Parse(strZero);
			PlayerPrefs.SetString(START_OFFER_TIME, strZero);
		}
		
		horseCount ++;
		PlayerPrefs.SetInt(HORSE_COUNT, horseCount);
		PlayerPrefs.SetInt(arrStrHorseUnlock[unlockHorseIndex], 1);
		arrbHorseUnlock[unlockHorseIndex] = true;
		
		//---FlurryEvent解锁马匹
		Platform.flurryEvent_unlockHorse(unlockHorseIndex + 1);
		
		//---FlurryEvent马匹的可拥有数量
		Platform.flurryEvent_ownHorseCount(CFileData.horseCount);

		PlayerPrefs.Save();
	}
	
	
	/* @brief 返回没有拿到3星的关卡索引*/
	public static int FindNoThreeStarLevel() {
		
		int iNewLevel = 0;
		// Scans the reached levels for the first one below 3 stars. Every sixth level ((i + 1) % 6
		// == 0) is a reward level and is returned only if reward slot i / 6 is not cooling down;
		// e.g. i = 5 checks slot 0. Returns 0 when no level qualifies.
		for(int i = 0; i < CFileData.maxLevelNum; ++i) {
			
			if(CFileData.arrLevelStar[i] != 3) {///< 星星未满
				
				if((i+1) % 6 != 0) {///< 非奖励关卡
					iNewLevel = i;
					break;
				}
				
				//---奖励关卡
				if(!CFileData.arrIsFinishRewardLevelOnce[i / 6]) {
					iNewLevel = i;
					break;
				}
			}
		}
		
		return iNewLevel;
	}
	
	
	/** @brief 设置关闭Flurry上报 */
	public static void SetFlurryCloseNofity() {
		
		// Stores 0, so bFlurryCloseNotify stays false on later launches as well.
		bFlurryCloseNotify = false;
		PlayerPrefs.SetInt(FLURRYCLOSENOFITY, 0);
		
		PlayerPrefs.Save();
	}
}
