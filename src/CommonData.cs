/*
 * Shared constants and static state for the game: track sizes, horse sizes, AI and obstacle
 * tuning, scene and animation names, item durations and stat limits. Quar uses m_fHalfStraFieldLen
 * as the z of the bend centres. Several values here are derived from others and must change with
 * them.
 */
using UnityEngine;


public class CommonData {

	public const float m_fCircleFieldRadius = 110f;			 // 跑道半径
	public const float m_fHalfStraFieldLen = 130f;			 // 跑道1/2直线长度
	public const float m_fFieldWidth = 18f;					 // 跑道宽度

	public const float m_fNearInnerStraField = 112.9f;		// 靠近直线的外线中间

	public const float m_fNearInnerStraVertField = 114.5f;	// 靠近弯曲的内线
	
	public const float m_fNearOuterStraField = 129.1f;		// 靠近直线的内线	
	public const float m_fNearOuterStraVertField = 127.1f;	// 靠近弯曲的内线
	
	public const string m_strHorseName = "horseAiLatest";
	public const string m_strPlayerHorse = "horsePlayer";
	/// <summary>
	/// Matches m_strHorseName plus the "(Clone)" suffix Unity gives instantiated copies, so it must
	/// change along with that name.
	/// </summary>
	public const string m_strCloneHorseName = "horseAiLatest(Clone)";

	public const int m_iMaxSpeed = 45;
	public const int m_iMinDegree = 5;
	public const int m_iMaxDegree = 70;
	
	public const float m_fHorseWidth = 1.2f;
	public const float m_fHorseLength = 2.8f;
	/// <summary>
	/// Half of m_fHorseLength (2.8 / 2); the width below is likewise 1.2 / 2.
	/// </summary>
	public const float m_fHalfHorseLength = 1.4f;
	public const float m_fHalfHorseWidth = 0.6f;
	public const float m_fBeginPos = 115f;
	public const float m_fAiNearFielMinPos = 4.5f;	

	public const float LEFT_BORDER = 113.9f; // 左边界
	/// <summary>
	/// Same value as m_fNearOuterStraField.
	/// </summary>
	public const float RIGHT_BORDER = 129.1f; // 右边界

	public const float m_fIntervalVetiHorse = 11.76f;
	public const float m_fIntervalHoriHorse = 1.68f;
	// parameters for Ai	
	public const float m_fCurveFactor = 0.8f;
	public const float m_fRayLength = 8.4f;
	public const float m_fCollSpeedFactor = 0.3f;
	public const int N = 4;
	public const float K = 2;
	public const float K2 = 1;

	public const int m_iQueueCount = 8;
	public const float m_fQueueWidth = 2.5f;
	/// <summary>
	/// Square of m_fQueueWidth (2.5 * 2.5), and the half width below is 2.5 / 2, so all three
	/// change together.
	/// </summary>
	public const float m_fQueueWidthSquare = 6.25f;
	public const float m_fFistHorsePos = 113.2f;
	public const float m_fHalfQueueWidth = 1.25f;
	public const float m_fCollMoveDis = 1.2f;
	public const float m_fCHECK_TIME = 1;

	public const float m_fSpeedOfJumpStop = 12;		// 当跳跃障碍，小于这个速度，直接跳成功
	public const float m_fWaterRadius = 2.5f;
	public const float m_fSandRadius = 2.5f;
	public const float m_fBarHalfDis = 2.5f;			// 横栏的半宽度
	public const float m_fEnterObstacleSpeed = 5;		// 进入障碍区的速度，不安全的障碍区速度
	public const float m_fDecreaseSpeedOfBar = 1f;     // 开始进入障碍时，减去速度

	public const float m_fBeginCircleJumpDis = 7;		// 开始跳越的距离
	public const float m_fBeginRectJumpDis = 7;			// 开始跳越的距离
	public const float m_fBeginVertiJumpDis = 8.4f;		// 垂直栏杆的触发距离

	public const float m_fVerticalWidth = 0.5f;   		// 垂直栏杆的宽度
	public const float m_fVertiBarDis = 0.8f;				// 垂直栏杆往里面挪的距离

	public const float m_fMinJumpSpeed = 8;

	public const string m_strGamingRingScence = "GameScence";
	public const string m_strGamingDirectScence = "DirectFarmScence";
	public const string m_strMainScence = "StartScence";
	public const string m_strShiftScence = "ShiftScence";
	public const string m_strUiDisplayAnimation = "UiDisplayAnimation";
	public const string m_strUiDisappearAnimation = "UiDisappearAnimation";

	public const int m_iTotalUnlockHorse = 6;
	public const int m_iTotalLevelCount = 60;
	public const int m_iTotalChapterCount = 10;

	public const int m_iMaxLap = 5;
	public const int m_iMaxCloneToolLap = 5;

	static public Vector2 m_vtScreenScale; // 屏幕坐标比例
	public static int m_AiCount;
	public static int m_iHorseCount;
	
	public static EuScence euCurScence;

	public const int BEGIN_POS_LINE_SITE = -93;

	public static int iHorseSkin;
	public static int iHorseAppear;

	public const int SHIELD_TIME = 8;
	public const int AUTOJUMP_TIME = 12;
	public const int ADDSPEED_TIME = 8;
	public const int MAGNET_TIME = 12;

	// 游戏界面按钮标识（同 UI_Sign.PLAY_GAME_UI_*），道具生效时间
	public const int iSkillPush = 1;
	public const int iSkillEasy = 2;
	public const int iSkillPause = 4;
	public const int iSkillLeft = 5;
	public const int iSkillRight = 6;
	public const int iSkillAddSpeed = 7;
	public const int iSkillAutoJump = 8;
	public const int iSkillShield = 9;
	public const int iToolEffectiveTime = 8;

	public const float speedLimit = 250f;
	public const float powerLimit = 250f;
	public const float staminaLimit = 250f;
	public const float speed_factor = 7f;
	public const float power_factor = 20f;
	public const float stamina_factor = 1f;
	public const float HORSE_WALK_SPEED = 5;
	public const float HORSE_JOGGING_SPEED = 10;

	public const short SNOW_DAY_FALG = 4;

	public const int UP_EQUIP_TUTORIAL_CHAPTER = 4;

	public const int ADD_SPEED_TOOL_CHAPTER_LEVELID = 3;

	public const int OFFERTIME_CHAPTER = 6;

	public const float HORSE_Y_POS = -0.03f;

	/// <summary>
	/// Runs before the first use of a non-const static member; consts are inlined and do not
	/// trigger it. It scales against an 800 x 480 reference, e.g. a 1600 x 960 screen gives (2, 2).
	/// </summary>
	static CommonData()
	{
		m_vtScreenScale.x = Screen.width / 800f;
		m_vtScreenScale.y = Screen.height / 480f;
			
	}
}
