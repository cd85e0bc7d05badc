/*
 * Runs one race: Awake reads the chosen level to set the horse counts and to pick the
 * item-spawning routine for a straight or a ring track, and Start places the horses, sets up the
 * AI and fills the object pool. Each frame, Update does nothing while the static race state is not
 * a running one. While the race runs, it calls the chosen spawning routine, raises the hoof-sound
 * volume as the closest rival comes near, and turns the wrong-direction warning on or off from the
 * player horse's position and heading.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour 
{
	/// <summary>
    /// 声音对象
    /// </summary>
    private CAudio m_oAudio;
    /// <summary>
    /// 玩家对象
    /// </summary>
    private CPlayer m_oPlayer;
    /// <summary>
    /// 玩家马
    /// </summary>
    private Transform m_oPlayerHorseTransform;
    public Texture[] m_arrTexture;
    public Texture[] m_arrPersonTexture;
    public GameObject[] m_arrAiParent;
    /// <summary>
    /// Static, so every script reads and writes the same state; Update treats before, end, pause
    /// and control-type selection as not running.
    /// </summary>
    public static EuRaceState m_euRaceState;///程序运行状态
    private string strResult;//结果字符串
    public static EuMatchSite m_euMatchSite;
    public CInstantiateHorses m_InstanHorse;//马匹预设管理器
    private CManagerPool oMgrPool;//池管理器
    private delegate void DelegateRefreshTool();
    /// <summary>
    /// Cleared after each spawn and set again by the routine's own re-arm condition, so one trigger
    /// gives at most one item.
    /// </summary>
    private bool bRefreshTool = true;//是否可以再次刷新道具
    /// <summary>
    /// Starting at -100 means the first ring spawn needs a total run length above 200.
    /// </summary>
    private float fLastRefreshToolLength = -100;//最后一次刷新道具的时间
    /// <summary>
    /// Pairs a horse index with its time so Rank can sort the times and still find each horse.
    /// </summary>
    struct SMatchRes
    {
        public int id;
        public long time;
    }
    public static float fStartRacingTime;//驰骋时间
    /// <summary>
    /// Chosen once in Awake; Update calls it every racing frame.
    /// </summary>
    private DelegateRefreshTool delegateRefreshTool;
    /// <summary>
    /// Set while the race is stopped, so the looping hoof clip restarts on the first racing frame.
    /// </summary>
    private bool bPlayRunSound;//播放马蹄声音
    public static bool bDisableEffect;//禁止二级水面粒子效果

    public static GameLogic instance;
    #region UnityCallbackFunction
    void Awake()
    {
        GameLogic.instance = this;
        //如果是小手机 禁止精灵特效
        if (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone)
        {
            bDisableEffect = true;
        }
            
        // Without level data, level 2 is chosen and the table is loaded so the lookups below do
        // not fail.
        if (LevelInformation.arrLevel == null)
        {
            ChooseLevel.m_iLevelNum = 2;
            LevelInformation.Init();
        }
        int iLength = m_arrTexture.Length;
        // Three times, a random slot is swapped into the last slot: with 5 textures and index 2
        // picked, slots 2 and 4 trade places.
        for (int i = 0; i < 3; i++)
        {
            int iIndex = Random.Range(0, iLength);
            Texture tempTexture = m_arrTexture[iIndex];
            m_arrTexture[iIndex] = m_arrTexture[iLength - 1];
            m_arrTexture[iLength - 1] = tempTexture;
        }
        //初始化输入系统
        Input.multiTouchEnabled = true;
        //ai数
        CommonData.m_AiCount = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sPersonCount - 1;
        //总马数
        CommonData.m_iHorseCount = CommonData.m_AiCount + 1;

        switch (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite)
        {
            case EuSiteType.enum_sitetype_line://直线
            case EuSiteType.enum_sitetype_lineAI://直线双人
                m_euMatchSite = EuMatchSite.enum_line_site;
                this.delegateRefreshTool = new DelegateRefreshTool(RefreshToolLine);
                break;
            case EuSiteType.enum_sitetype_ring://环形
                m_euMatchSite = EuMatchSite.enum_ring_site;
                this.delegateRefreshTool = new DelegateRefreshTool(RefreshToolRing);
                break;
        }
        Platform.flurryEvent_TodayEntryLevelAndRestart(ChooseLevel.m_iLevelNum + 1);
    }

    void OnDestroy()
    {
        if (GameLogic.instance == this)
        {
            GameLogic.instance = null;
        }
    }

    void Start()
    {
        // Start runs after every Awake, so the player's instance is read here.
        if (CPlayer.m_oInstance != null)
        {
            this.m_oPlayerHorseTransform = CPlayer.m_oInstance.transform;
        }

        this.m_oAudio = CGameScenceAudio.m_oInstance;
        this.m_oPlayer = CPlayer.m_oInstance;
        GameLogic.m_euRaceState = EuRaceState.raceBefore;

        // Needs the player transform and horse set above, because SetPosition places the horses
        // next to them.
        InstantiateHorse();

        AiHorse.InitActor();
        oMgrPool = CManagerPool.GetInstance();
        oMgrPool.InitData();
    }

    void Update()
    {
        if (GameLogic.m_euRaceState == EuRaceState.raceBefore || 
            GameLogic.m_euRaceState == EuRaceState.raceEnd ||
            GameLogic.m_euRaceState == EuRaceState.racePause ||
            GameLogic.m_euRaceState == EuRaceState.raceWaitControlTypeSelect)
        {
            // Also stops the clip; at race end the pooled objects are deactivated again on every
            // frame of that state.
            this.bPlayRunSound = true;
            this.audio.Stop();
            if (GameLogic.m_euRaceState == EuRaceState.raceEnd)
            {
                oMgrPool.InactiveAllGameObject();
            }
            return;
        }
        this.delegateRefreshTool();
        if (CFileData.bSound)
        {
            this.PlayHorseRunSound();
            SetRunSoundVolume();
        }
        this.CheckPlayDirection();
    }

    #endregion UnityCallbackFunction
    /// <summary>
    /// 播放马蹄
    /// </summary>
    private void PlayHorseRunSound()
    {
        if (this.bPlayRunSound)
        {
            this.audio.loop = true;
            this.audio.clip = CRacingHorseAudioClip.apHorseRun;
            this.audio.Play();
            this.bPlayRunSound = false;            
        }
    }
    /// <summary>
    /// 设置马蹄音量
    /// </summary>
    private void SetRunSoundVolume()
    {
        // Smallest gap in total run length between the player and any AI horse; with no AI it
        // stays 65535.
        float fInterval = 65535;
        for (int i = 0; i < CommonData.m_AiCount; i++)
        {
            float fGap = Mathf.Abs(this.m_InstanHorse.m_arrHorse[i].m_fTotalRunLength - CPlayer.m_oInstance.m_objHorse.m_fTotalRunLength);
            if (fGap < fInterval)
            {
                fInterval = fGap;
            }
        }
        // Full volume within 30 units; past that it falls off in a line: 30 gives 0.996, 100 gives
        // 0.576 and 196 gives 0.
        if (fInterval < 30)
        {
            this.audio.volume = 1;
        }
        else
        {
            this.audio.volume = -0.006f * fInterval + 1.176f;
        }
    }
    /// <summary>
    /// Spawns one item each time the player enters the region where |z| is above 130, but only if
    /// the player has run more than 300 since the last spawn; the spawn flag is set again only
    /// after the player comes back inside |z| below 130.
    /// </summary>
    private void RefreshToolRing()
    {
        Vector3 m_v3PlayerPostion = m_oPlayer.transform.position;
        if (Mathf.Abs(m_v3PlayerPostion.z) > 130.0f)
        {
            if (bRefreshTool)
            {
                if ((m_oPlayer.m_objHorse.m_fTotalRunLength - fLastRefreshToolLength) > 300)
                {
                    oMgrPool.CreateToolFromPool();
                    fLastRefreshToolLength = m_oPlayer.m_objHorse.m_fTotalRunLength;
                    bRefreshTool = false;
                }
                
            }
        }
        else if (Mathf.Abs(m_oPlayer.transform.position.z) < 130.0f)
        {
            bRefreshTool = true;
        }
    }
    private void RefreshToolLine()
    {
        // Spawns on the first frame that the total run length reaches 300, 900, 1500 and so on
        // (300 plus a multiple of 600), within the 10 units that re-arm bRefreshTool.
        float length = m_oPlayer.m_objHorse.m_fTotalRunLength - 300;
        if (bRefreshTool && length >= 0.0f && length % 600.0f < 10.0f)
        {
            if (m_oPlayer.m_objHorse.m_fTotalRunLength > 0)
            {
                this.fLastRefreshToolLength = m_oPlayer.m_objHorse.m_fTotalRunLength;
                oMgrPool.CreateToolFromPool();
                bRefreshTool = false;
            }
        }
        else if (m_oPlayer.m_objHorse.m_fTotalRunLength - fLastRefreshToolLength > 10)
        {
            bRefreshTool = true;
        }
    }
    private void InstantiateHorse()
    {
        Vector3 pos = Vector3.zero;
        // The start position comes from the horse bars object when it exists, otherwise from a
        // fixed point.
        if(CHorseBars.instance != null)
            pos =CHorseBars.instance.transform.position;
        else 
        {
            pos = new Vector3(121,1.5f, -93);
        }
        switch (m_euMatchSite)
        {
            // Straight tracks use the time-based horse setup and ring tracks the task-based one;
            // both are placed from the same start point.
            case EuMatchSite.enum_line_site:
                m_InstanHorse = new CInstantiateHorseTime(m_arrTexture, m_arrPersonTexture, m_arrAiParent);
                m_InstanHorse.SetPosition(m_oPlayerHorseTransform, m_oPlayer.m_objHorse,pos);
                break;
            case EuMatchSite.enum_ring_site:
                m_InstanHorse = new CInstantiateHorseTask(m_arrTexture, m_arrPersonTexture, m_arrAiParent);
                m_InstanHorse.SetPosition(m_oPlayerHorseTransform, m_oPlayer.m_objHorse,pos);
                break;
        }

    }
    /// <summary>
    /// Only while racing: it sorts the horses by their time data and appends one rank line per
    /// horse to strResult; nothing here ever clears that string.
    /// </summary>
    void Rank()
    {
        if (GameLogic.m_euRaceState != EuRaceState.racing)
        {
            return;
        }
        SMatchRes[] matchRes = new SMatchRes[CommonData.m_iHorseCount];
        for (int i = 0; i < CommonData.m_iHorseCount; i++)
        {
            matchRes[i].id = i;
            matchRes[i].time = m_InstanHorse.m_arrHorse[i].GetSecondData();
        }
        Sort(matchRes);
        for (int i = 0; i < CommonData.m_iHorseCount; i++)
        {
            strResult += "  RANK: " + (i + 1) + "NUM:  " + matchRes[i].id
                + "  TIME: " + m_InstanHorse.m_arrHorse[matchRes[i].id].ShowTime() + "\r\n";
        }
    }
    /// <summary>
    /// Insertion sort by ascending time. Because the shift uses a strict greater-than, equal times
    /// keep their index order: times [5,3,3] for ids 0,1,2 become ids 1,2,0.
    /// </summary>
    private void Sort(SMatchRes[] matchRes)
    {
        if (matchRes == null)
        {
            return;
        }
        for (int i = 1; i < matchRes.Length; i++)
        {
            int j = i - 1;
            SMatchRes tempt = matchRes[i];
            while (j >= 0 && (matchRes[j].time) > tempt.time)
            {
                matchRes[j + 1] = matchRes[j];
                j--;
            }
            matchRes[j + 1] = tempt;
        }
    }
    /// <summary>
    /// True only when every horse has reached the end state; with zero horses it returns true.
    /// </summary>
    private bool IsGameOver()
    {
        for (int i = 0; i < CommonData.m_iHorseCount; i++)
        {
            if (this.m_InstanHorse.m_arrHorse[i].m_euRaceState != EuRaceState.raceEnd)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 检查玩家是否偏离了跑道
    /// </summary>
    private void CheckPlayDirection()
    {
        switch (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite)
        {
            case EuSiteType.enum_sitetype_line://直线
            case EuSiteType.enum_sitetype_lineAI://直线双人
                this.CheckLinearField();
                break;
            case EuSiteType.enum_sitetype_ring://环形
                this.CheckRingField();
                break;
        }
    }
    /// <summary>
    /// 直线场地检查Player方向
    /// </summary>
    private void CheckLinearField()
    {
        // A yaw between 90 and 270 degrees means the forward vector points toward negative z,
        // which counts as the wrong way on a straight track.
        if (this.m_oPlayerHorseTransform.eulerAngles.y > 90 && this.m_oPlayerHorseTransform.eulerAngles.y < 270)
        {
            GamingScenceUIMgr.instance.ActiveWrongDirectionUI();
        }
        else
        {
            GamingScenceUIMgr.instance.InactiveWrongDirectionUI();
        }
    }

    private void CheckRingField()
    {
        // Near the start point, where z is below -93 and x is above 0, a horse facing back before
        // it has moved 1 unit is turned to face positive z.
        if (this.m_oPlayerHorseTransform.position.z < -93 && this.m_oPlayerHorseTransform.position.x > 0)
        {
            if (this.m_oPlayerHorseTransform.eulerAngles.y > 90 && this.m_oPlayerHorseTransform.eulerAngles.y < 270)
            {
                if (CPlayer.m_oInstance.m_objHorse.m_fTotalRunLength < 1)
                {
                    this.m_oPlayerHorseTransform.eulerAngles = Vector3.zero;
                }
            }
        }
        // A true result from IsWrongDirection turns the warning on.
        if(this.IsWrongDirection())
        {
            GamingScenceUIMgr.instance.ActiveWrongDirectionUI();
        }
        else
        {
            GamingScenceUIMgr.instance.InactiveWrongDirectionUI();
        }
    }
    /// <summary>
    /// Returns true when the heading is the wrong one for the player's part of the ring. Inside |z|
    /// below 130, on the x above 0 side, a yaw between 110 and 250 counts as wrong; on the other
    /// side, any yaw outside that range counts as wrong. Beyond that band, the check compares the
    /// heading with the x direction for that end, and with a 20 degree margin past a right angle.
    /// </summary>
    private bool IsWrongDirection()
    {
        if (Mathf.Abs(this.m_oPlayerHorseTransform.position.z) < 130)
        {
            if (this.m_oPlayerHorseTransform.position.x > 0)
            {
                if ((this.m_oPlayerHorseTransform.eulerAngles.y > 110) && (this.m_oPlayerHorseTransform.eulerAngles.y < 250))
                {
                    return true;
                }
            }
            else
            {
                if ((this.m_oPlayerHorseTransform.eulerAngles.y > 110) && (this.m_oPlayerHorseTransform.eulerAngles.y < 250))
                {
                   
                }
                else
                {
                    return true;
                }
            }
        }
        else
        {
            // At a z exactly 130 this branch is used. For example, at z=150 a player facing +x is
            // 180 degrees from -x, which is above 110, so the result is true.
            if (this.m_oPlayerHorseTransform.position.z > 0)
            {
                if (Vector3.Angle(this.m_oPlayerHorseTransform.forward, new Vector3(-1, 0, 0)) > 110)
                {
                    return true;
                }
            }
            else
            {
                if (Vector3.Angle(this.m_oPlayerHorseTransform.forward, new Vector3(1, 0, 0)) > 110)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
