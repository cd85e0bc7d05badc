/*
 * Sound player for the race scene, reached through its static instance. Awake loads the base
 * clips, then this scene's clips through the LoadAudioSource override, then the static horse
 * clips, and then starts the looping background music. PlaySound maps each audio type to an
 * AudioSource object and a clip. Several types share one source, and PlayClip stops the source
 * before playing, so a newer sound cuts off the one already on that source.
 */
using UnityEngine;

public class CGameScenceAudio : CAudio {
	public static CGameScenceAudio m_oInstance;
	public GameObject oBackgroundGameScence;
    public GameObject oReadyData;
    public GameObject oMatchRes;
    public GameObject oWarningTime;
    public GameObject oStar;
    public GameObject oReward;
    public GameObject oRankFirstCheer;
    public GameObject oTextFly;
	public GameObject oEasy;
	private AudioClip apBackgroundGameScence;//* ~背景音乐

    private AudioClip apReadyData;//* ~倒记时
    private AudioClip apGo;
    private AudioClip apMatchWin;//* ~竞赛结束 胜利
    private AudioClip apMatchLose;//* ~竞赛结束 失败
    private AudioClip apStar;
    private AudioClip apReward;
    private AudioClip apRankFirstCheer;//* ~竞赛结束 欢呼	
    private AudioClip apTextFly;//* ~ +Star， +Coin 音效

	private AudioClip apWarningTime;//* ~比赛倒记时 剩余5秒
	private AudioClip apHorseEasy;///* ~马死亡欢叫
	private AudioClip apWind;
	public AudioClip apWoodFall;//* ~草房倒塌
	private AudioClip apWallFall;//* ~树木 房子碰震
	private AudioClip apWater;
	private AudioClip apSkill;//* ~技能
	private AudioClip apLevelUp;//* ~等级提升
	private AudioClip apScream;//* ~摔跤
	private AudioClip apOtherHorseRun;
	void Awake () 
	{
		m_oInstance = this;
		// SetAudioSource calls the LoadAudioSource override, so the clips are loaded before the
		// PlaySound call below uses them.
		SetAudioSource();
		CRacingHorseAudioClip.LoadRaceHorseAudioClip();
		PlaySound(EuAudioType.enum_type_background_game);

	}
	
	void OnDestroy () 
	{
		// The reference is cleared only while it still points to this object, so destroying an
		// older instance does not wipe a newer one's reference.
		if(m_oInstance == this)
		{
			m_oInstance = null;		
		}
	}
	
	protected override void LoadAudioSource()
	{
		LoadGameAudioClip();

	}
	/// <summary>
	/// 加载音频。path直接填Resources文件夹内的文件名，不添加后缀
	/// </summary>
	private void LoadGameAudioClip() 
	{
		apBackgroundGameScence = Resources.Load("Audio/game_race") as AudioClip;
		apReadyData = Resources.Load("Audio/timing1") as AudioClip;
		apGo = Resources.Load("Audio/timing2") as AudioClip;
		apMatchWin = Resources.Load("Audio/game_win") as AudioClip;
		apMatchLose = Resources.Load("Audio/game_lose") as AudioClip;
		apStar = Resources.Load("Audio/star") as AudioClip;
		apReward = Resources.Load("Audio/number") as AudioClip;
		apRankFirstCheer = Resources.Load("Audio/cheer") as AudioClip;
		apTextFly = Resources.Load("Audio/fly") as AudioClip;
		apWarningTime = Resources.Load("Audio/warning") as AudioClip;
		apWind = Resources.Load("Audio/wind") as AudioClip;
		apWoodFall = Resources.Load("Audio/wood") as AudioClip;
		apWallFall = Resources.Load("Audio/fall") as AudioClip;
		apWater = Resources.Load("Audio/water") as AudioClip;
		apSkill = Resources.Load("Audio/skill") as AudioClip;
		apLevelUp = Resources.Load("Audio/levelup") as AudioClip;
		apHorseEasy = Resources.Load("Audio/scream") as AudioClip;
	}

    	/// <summary>
    	/// 功能：播放音频.		
    /// </summary>
	/// <param name="euAudio">音乐类型.</param>
	public override void PlaySound(EuAudioType euAudio)
	{
		// Sound effects are muted when the sound flag is off. Background music passes this check
		// and is gated by the music flag instead.
		if( ( CFileData.bSound==false )
			&& ( euAudio!=EuAudioType.enum_type_background_game ))
		{
			return;
		}
		switch(euAudio)
		{
			case EuAudioType.enum_type_background_game:
				 
				if( CFileData.bMusic==false )
				{ 
					return;	
				}
				// Background music loops at 0.7 volume; every other clip here plays at full
				// volume.
				PlayClip(oBackgroundGameScence, apBackgroundGameScence, true, 0.7f);
				break;
			case EuAudioType.enum_type_ready_data:
					PlayClip(oReadyData, apReadyData, false, 1f);
				break;
			case EuAudioType.enum_type_match_win: 
					PlayClip(oMatchRes, apMatchWin, false, 1f);
				break;
			case EuAudioType.enum_type_match_lose: 
					PlayClip(oMatchRes, apMatchLose, false, 1f);
				break;
			case EuAudioType.enum_type_star: 
					PlayClip(oStar, apStar, false, 1f);
				break;
			case EuAudioType.enum_type_reward: 
					PlayClip(oReward, apReward, false, 1f);
				break;
			case EuAudioType.enum_type_player_cheer:
					PlayClip(oRankFirstCheer, apRankFirstCheer, false, 1f);
				break;
			case EuAudioType.enum_type_fly:
					PlayClip(oTextFly, apTextFly, false, 1f);
				break;
			case EuAudioType.enum_type_go:
					PlayClip(oReadyData, apGo, false, 1f);
				break;
			case EuAudioType.enum_type_gain_coin:
					PlayClip(oGainCoin, apGainCoin, false, 1f);
				break;
			case EuAudioType.enum_type_btn_stone:
					PlayClip(oBtnStone, apBtnStone, false, 1f);
				break;
			case EuAudioType.enum_type_warning_time:
					// The warning loops until StopSound is called with the warning type and stops
					// its source.
					PlayClip(oWarningTime, apWarningTime, true, 1f);
				break;
			case EuAudioType.enum_type_easy:
				// Playback is skipped while the source's position is past zero, so a scream that
				// is already running is not restarted.
				if (oEasy.audio.time > 0)
					return;
				PlayClip(oEasy, apHorseEasy, false, 1f);
				break;
			case EuAudioType.enum_type_wind:
					// Wind loops on the countdown source, so it replaces any countdown or go clip
					// there. StopSound for wind stops that same source.
					PlayClip(oReadyData, apWind, true, 1f);
				break;
			case EuAudioType.enum_type_wood_fall_ground:
					// Wood, wall and water impacts share the reward source, so each new impact
					// cuts off the one before it.
					PlayClip(oReward, apWoodFall, false, 1f);
				break;
			case EuAudioType.enum_type_wall_fall:
					PlayClip(oReward, apWallFall, false, 1f);
				break;
			case EuAudioType.enum_type_water:
				PlayClip(oReward, apWater, false, 1f);
				break;
			case EuAudioType.enum_type_skill:
				PlayClip(oTextFly, apSkill, false, 1f);
				break;
			case EuAudioType.enum_type_update_equip_success:
				PlayClip(oMatchRes, apLevelUp, false, 1f);
				break;

			default:
				break;
		}
	}
	
	/// <summary>
	/// 关闭音频.
	/// </summary>
	/// <param name="euAudio">音乐类型.</param>
	public override void StopSound(EuAudioType euAudio)
	{
		// Only these types have a case. Any other type, including enum_type_easy, leaves every
		// source playing.
		switch(euAudio)
		{
			case EuAudioType.enum_type_wind:
				oReadyData.audio.Stop();
				break;
			case EuAudioType.enum_type_warning_time:
				oWarningTime.audio.Stop();
				break;
			case EuAudioType.enum_type_background_game:
				oBackgroundGameScence.audio.Stop();
				break;
			case EuAudioType.enum_type_easy:
				break;
		}
	}

	public void UnloadBeginAudioclip()
	{
		// Drops the references to the countdown clips. Ready and go sounds played after this pass
		// a null clip to PlayClip.
		apReadyData = null;
		apGo = null;
	}
}
