/*
 * The race scene's main camera. Start plays the camera's intro clips one after another on its own
 * Animation; sCurPlayAnimationNum is the index of the clip now playing (the skip button hides from
 * the third on). The intro ends when the last clip ends or when the skip button sets
 * bJumpToStarAnimation; the camera then moves behind the player horse. On a first race (base
 * tutorial not done) the race waits in raceWaitControlTypeSelect while the control-select chapter
 * shows; its OK calls IninGamingUI and sets bCompleteControlSelect. On a later race the camera
 * calls IninGamingUI itself. Once the HUD is up and the control type chosen, m_bOpenDoor lets
 * CHorseBars open the gate and start the race; from then on the camera follows the player horse.
 * On level index 3, until the speed-up item tutorial is saved, its chapter shows 3 s into the race.
 */
using UnityEngine;

/// <summary>
/// 第三人称比赛摄像机
/// </summary>
public class CTPCamera : MonoBehaviour {

	public static CTPCamera m_oInstance;

	public string[] arrBeginAnimation = { "BeginAnimation1", "BeginAnimation2", "BeginAnimation3" };	//开场动画，依次播放
	public short sCurPlayAnimationNum = 0;								//正在播放的开场动画序号
	public bool bJumpToStarAnimation = false;							//跳过开场动画
	public bool bCompleteControlSelect = false;							//是否已选择控制方式
	public bool m_bOpenDoor = false;									//开门，CHorseBars 开始比赛
	public bool bBlur = false;											//加速模糊

	public float fDistance = 6f;										//跟随距离（马后）
	public float fHeight = 2.5f;										//跟随高度
	public float damping = 5f;											//跟随插值速度

	private EuCameraState euCameraState = EuCameraState.enum_raceBefore;

	void Awake()
	{
		m_oInstance = this;
	}

	void OnDestroy()
	{
		if (m_oInstance == this)
		{
			m_oInstance = null;
		}
	}

	void Start()
	{
		animation.Play(arrBeginAnimation[0]);
	}

	void Update()
	{
		switch (euCameraState)
		{
		case EuCameraState.enum_raceBefore:		//开场动画
			if (bJumpToStarAnimation)
			{
				animation.Stop();
				EndBeginAnimation();
			}
			else if (!animation.IsPlaying(arrBeginAnimation[sCurPlayAnimationNum]))
			{
				sCurPlayAnimationNum++;
				if (sCurPlayAnimationNum < arrBeginAnimation.Length)
				{
					animation.Play(arrBeginAnimation[sCurPlayAnimationNum]);
				}
				else
				{
					EndBeginAnimation();
				}
			}
			break;
		case EuCameraState.enum_transition:		//等待游戏界面和控制方式选择
			if (UiPlayerGaming.instance != null && bCompleteControlSelect)
			{
				m_bOpenDoor = true;
				euCameraState = EuCameraState.enum_follow;
				// 第四关还没教过加速道具：开跑后教玩家使用加速道具
				if (ChooseLevel.m_iLevelNum == 3 && !CFileData.bUseAddSpeedToolTutorial)
				{
					Invoke("ShowUseAddSpeedToolTutorial", 3f);
				}
			}
			Follow(damping * Time.deltaTime);
			break;
		case EuCameraState.enum_follow:			//比赛中跟随玩家
			Follow(damping * Time.deltaTime);
			break;
		}
	}

	// 开场动画结束：移到玩家马后，首次比赛先选择控制方式
	void EndBeginAnimation()
	{
		euCameraState = EuCameraState.enum_transition;
		Follow(1f);
		if (!CFileData.bCompleteBaseOperationOfTutorial)
		{
			// 控制选择章节自己建立教程界面，确定后从推进教程开始（ControlSelectUI.Awake, EnableTutorial）
			GameLogic.m_euRaceState = EuRaceState.raceWaitControlTypeSelect;
			GamingScenceUIMgr.instance.ActiveControlSelectChapterUI();
		}
		else
		{
			IninGamingUI();
			bCompleteControlSelect = true;
		}
	}

	// 加速道具教学章节，比赛暂停时稍后再试
	void ShowUseAddSpeedToolTutorial()
	{
		if (GameLogic.m_euRaceState != EuRaceState.racing)
		{
			Invoke("ShowUseAddSpeedToolTutorial", 1f);
			return;
		}
		GamingScenceUIMgr.instance.ActiveTutorialUI();
		CTutorialBaseOperation.instance.euActiveUI = EuCurActiveUI.enum_cur_active_ui_use_addspeedtool;
		CTutorialBaseOperation.instance.ActiveCurUI();
	}

	// 跟随玩家马：t 为插值系数，1 为直接到位
	void Follow(float t)
	{
		Transform tsPlayer = CPlayer.m_oInstance.transform;
		Vector3 vtAim = tsPlayer.position - tsPlayer.forward * fDistance + new Vector3(0, fHeight, 0);
		transform.position = Vector3.Lerp(transform.position, vtAim, t);
		transform.rotation = Quaternion.Lerp(transform.rotation,
			Quaternion.LookRotation(tsPlayer.position + new Vector3(0, 1f, 0) - transform.position), t);
	}

	/// <summary>
	/// 显示比赛界面和小地图
	/// </summary>
	public void IninGamingUI()
	{
		GamingScenceUIMgr.instance.ActiveGamingUI();
		GamingScenceUIMgr.instance.ActiveSmallMapUI();
	}

	public void EnableBlur()
	{
		bBlur = true;
	}

	public void DisableBlur()
	{
		bBlur = false;
	}
}
