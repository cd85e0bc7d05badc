/*
 * Drives the player's horse each frame and answers the on-screen controls. Awake picks the horse's
 * texture and stats from the selected horse, wraps them in a line-site or ring-site horse model
 * based on the level, and attaches a skill object to it. Update moves the transform forward by the
 * current speed and runs the shield, magnet and stamina timers. It then applies the held-button
 * flags that the UI's begin/end callbacks set, and on Android it turns a swipe into a jump. Two
 * repeating invokes handle position checks and time and speed bookkeeping, and the collision
 * callbacks pass contacts to the horse model.
 */
using UnityEngine;


/// <summary>
/// 此类为主类，监听并响应玩家操作。
/// </summary>
public class CPlayer : MonoBehaviour 
{ 
    /// <summary>
    /// Passed unchanged as the second argument to whichever horse model Awake builds.
    /// </summary>
    public const float FACTOR = 1.0f;
	//玩家操作实例对象
	public static CPlayer m_oInstance;
	
	public GameObject objSnow;
	public UiPlayerGaming oGamingUI;
	
	public CHorseSkill m_oHorseSkill;
	public CHorse m_objHorse;
	
	public Transform forwardPosition;
	public Transform originPosition;
	public Texture[] textureHorse;
	public Renderer renderHorse;
	
	//完美一跳的对象
	public GameObject oExcellentJump;
    //教程一跳的对象
    GameObject oTutorial;
	private Transform m_TransformHorse;
	
	/// <summary>
	/// Blend weight between originPosition and forwardPosition, eased toward 1 or 0 by
	/// ShowAddSpeedEffect.
	/// </summary>
	private float fPushForwardFactor;
	private Vector3 nowPosition;
	
	/// <summary>
	/// Update resets this to forward every frame, and left() or right() may overwrite it, so it
	/// only reflects the current frame's steering.
	/// </summary>
	public ENUM_OP_DIREC m_enum_direc;
	private bool m_bPumpForwardHorse;
	
	#region push easy left right 属性
    public Vector2 vtEndPos;
    public float vtEndTime;
    public Vector2 vtStartPos;
    public float vtStartTime;
    
    public int iFingerId;
	public float m_fPushFactor;
	public float m_fEasyFactor;
	
	
	/// <summary>
	/// These flags are set and cleared by the begin/end button callbacks and read once per frame by
	/// push, easy, left and right.
	/// </summary>
	private bool bIsPush = false;
	private bool bIsEasy = false;
	private bool bLeft = false;
	private bool bRight = false;
    public bool bTouchEasy;
	/// <summary>
	/// Cleared once a swipe triggers a jump, so TouchJumpScreen ignores later swipes until
	/// something sets it true again.
	/// </summary>
	public bool bTouchJump = true;
    
    //底部护盾
    public GameObject oShieldGameObject;
    /// <summary>
    /// Records whether the shield object is showing, so EnableShield changes its active state only
    /// on a transition.
    /// </summary>
    private bool bActiveShieldGameobject = false;
	
    /// <summary>
    /// Static countdown decremented in AttractCoin. While it stays positive, coins are pulled
    /// toward the horse.
    /// </summary>
    public static float fMagnetTime;
    CManagerPool oMgrPool;
	EuJump m_eCurJumpState;
	
	#endregion
	
	/// <summary>
	/// Swipe threshold in world units at depth 2. A move of 0.25 along either axis counts as a
	/// jump.
	/// </summary>
	float fMinVertiDis = 0.2f;
	/// <summary>
	/// Makes ShowTransitionUI switch to the end screen only once, even though the finished-race
	/// branch runs every frame.
	/// </summary>
	bool bFirst = true;
	void Awake()
	{
		m_oInstance = this;
		
		//初始化Realityid数据
		if (!ShiftHorseOp.bInitRealityId)
		{
			ShiftHorseOp.InitRealityId();
		}
		
		// The reality id indexes both textureHorse and arrHorseInformation, so both arrays need an
		// entry for every id.
		int index = ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex];
	
		renderHorse.material.mainTexture = textureHorse[index];
		
		
		m_TransformHorse = transform;
		
		if (PlayerHorseData.arrHorseInformation == null)
		{
			PlayerHorseData.Init();
		}
		
        CHorseEntity oHorseEntity = new CHorseEntity(CommonData.m_AiCount,
                                        PlayerHorseData.arrHorseInformation[index].fInitSpeed, 
										PlayerHorseData.arrHorseInformation[index].fInitSpeed * 2.0f,
										PlayerHorseData.arrHorseInformation[index].fInitPower,
										PlayerHorseData.arrHorseInformation[index].fInitStamina,
										PlayerHorseData.arrHorseInformation[index].fMaxStamina
										);
		
		// When level data was never loaded, it is initialised here and level 2 is forced.
		if (LevelInformation.arrLevel == null)
		{
			LevelInformation.Init();
            ChooseLevel.m_iLevelNum = 2;
		}
		
		
		// Only these three site types assign m_objHorse, and every line after the switch needs it.
		switch (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite)
		{
		case EuSiteType.enum_sitetype_line:
		case EuSiteType.enum_sitetype_lineAI:
            m_objHorse = new CHorseInLineSite(oHorseEntity, FACTOR, true);
			break;
		case EuSiteType.enum_sitetype_ring:
            m_objHorse = new CHorseInRingSite(oHorseEntity, FACTOR, true);
			break;
		}
        m_enum_direc = ENUM_OP_DIREC.enum_op_forward;
        m_oHorseSkill = new CHorseSkill(m_objHorse);
        
		m_fPushFactor = 0;
		m_fEasyFactor = 0;
		m_eCurJumpState = EuJump.enum_default;
		bEmergencyJumpAddSpeed = false;
		// Speed lines appear above 90% of max speed. For example, a max speed of 20 gives a
		// threshold of 18.
		fShowLineEffectSpeed = 0.9f * m_objHorse.m_oHorseEntity.m_fMaxSpeed;
	}
	
	void Start()
	{
		fShowExcellentTime = 0;
        // Runs in Start because it needs the horse model that Awake built.
        m_oMatchFactory = new CMatchFactory(GameLogic.m_euMatchSite, m_objHorse, m_TransformHorse);
        m_oMatchModel = m_oMatchFactory.GetAiStrategyInstance();
		
		objSnow.SetActiveRecursively(LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].bSnowing);
		
		// Small-phone configuration turns snow off regardless of the level setting.
		if (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone)
		{
			objSnow.SetActiveRecursively(false);
		}
		
		bPlayExcellectAnimation = false;
        // CheckHorsePos starts after 3 s and repeats every second. CalculateData starts after 1 s
        // and repeats every 0.01 s.
        InvokeRepeating("CheckHorsePos", 3, 1f);
        InvokeRepeating("CalculateData", 1, 0.01f);
        oMgrPool = CManagerPool.GetInstance();  
        
		if (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone)
		{
			Destroy(oSpeedLineParentGameObject);
			oSpeedLineParentGameObject = null;
		}
	}
	
    void CheckHorsePos()
    {
        m_objHorse.AutoCheckPos(m_TransformHorse);
    }
	
    void CalculateData()
    {
        // Bookkeeping runs only when both the horse and the global race state are racing.
        if (m_objHorse.m_euRaceState == EuRaceState.racing && GameLogic.m_euRaceState == EuRaceState.racing)
        {
            m_objHorse.CalculateGameTime();
            m_objHorse.GetHorseRunLength(m_TransformHorse.position);
			// While bTouchEasy is set, the automatic speed gain is suppressed.
			if (!bTouchEasy)
			{
            	m_objHorse.AutoIncreaseSpeed();
			}
        }
        else if(GameLogic.m_euRaceState == EuRaceState.racePause)//暂停
        {
            m_objHorse.SetPauseGameTime();
        }
        
		// Speed lines are toggled on every call, whatever the race state.
		if (m_objHorse.m_fCurSpeed > fShowLineEffectSpeed)
		{
            EnableSpeedLine();
		}
		else
		{
            DisableSpeedLine();
		}
    }
	
	void Update() 
	{
		// Nothing happens until the race has started.
		if (GameLogic.m_euRaceState == EuRaceState.raceInit || GameLogic.m_euRaceState == EuRaceState.raceWaitControlTypeSelect)
		{
            return;
		}
		//比赛结束
		if (m_objHorse.m_euRaceState == EuRaceState.raceEnd)
		{
            m_objHorse.m_bPlayer = false;
			ShowTransitionUI();
			DataArise();
			m_oMatchModel.Update();
            return;
		}
		else if (GameLogic.m_euRaceState == EuRaceState.racePause)
		{
			return;
		}
		
		if (m_objHorse.m_euRaceState == EuRaceState.racing)
		{
			m_objHorse.CalculateGameTime();
		}
        
        // For example, at speed 10 with deltaTime 0.02 the horse advances 0.2 units this frame.
        m_TransformHorse.position += m_TransformHorse.forward * m_objHorse.m_fCurSpeed * Time.deltaTime;
		m_objHorse.GetHorseRunLength(m_TransformHorse.position);
        // Reset before left() and right() so steering only lasts while a button is held.
        m_enum_direc = ENUM_OP_DIREC.enum_op_forward;
        m_oHorseSkill.UseSkill();
        EnableShield();
        AttractCoin();
		
		// push() clears its own flag through endPush, so each beginPush gives a single speed
		// increase. easy, left and right act every frame while held.
		push();		
		easy();
		left();
		right();
        DataArise();
        // Hides the perfect-jump object once more than 1 s has passed since it was last shown.
        // Because fShowExcellentTime starts at 0, this is also requested at the start.
        if (UnityEngine.Time.time - fShowExcellentTime > 1)
        {
            UnactiveExcellentJumpObj();
        }
		// A static flag set outside this class. It is consumed once here: it counts the jump,
		// shows the effect, plays a sound, adds stamina and clears itself.
		if (bPlayExcellectAnimation)
		{
			m_objHorse.m_iPerfectJumpCount ++;
            oExcellentJump.SetActiveRecursively(true);
            CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_update_equip_success);
			fShowExcellentTime = Time.time;
		    m_objHorse.AddStaminaByPerfectJump();
			bPlayExcellectAnimation = false;
		}
		TouchJumpScreen();
        
	}
	
	/// <summary>
	/// 使用道具加速instance
	/// </summary>
    public float pushTimeInUseAddTool = 0f;
    
    /// <summary>
    /// Adds the speed skill at most once per second, and not while collisions forbid boosting.
    /// Collisions also write pushTimeInUseAddTool, which delays the next boost by one second.
    /// </summary>
    private void AriseInUseAddSpeedTool()
    {
        if (bCollisionForbidAddSpeedIn1s)
        {
            return;
        }
        
        if (UnityEngine.Time.time - pushTimeInUseAddTool <= 1.0f)
        {
            return;
        }
        pushTimeInUseAddTool = Time.time;
        m_oHorseSkill.Skill += m_oHorseSkill.m_arrFun[(int)ENUM_SKILL.enum_Speed];
        CTPCamera.m_oInstance.EnableBlur();
        Invoke("EndBlur", 0.5f);
        return;
    }
	
	void OnDestroy() 
	{
		if (m_oInstance == this)
		{
			m_oInstance = null;
		}
	}
	void TouchJumpScreen()
	{
		// Swipe jumps only work on Android while bTouchJump is true. Otherwise the swipe state is
		// reset.
		if (!bTouchJump || Application.platform != RuntimePlatform.Android)
		{
			m_eCurJumpState = EuJump.enum_default;
			return;
		}
		bool bSucced = false;
		
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			// Takes the first touch that falls inside either slide area. After the break, touch
			// holds that touch. If none qualifies, the swipe state resets.
			for (int i = 0; i < Input.touchCount; i++)
			{
				touch = Input.touches[i];
			
				if (oGamingUI == null)
				{
					oGamingUI = UiPlayerGaming.instance;
				}
				
				if (IsInArea(GamingScenceUIMgr.instance.oSlideTopUI.guiTexture.GetScreenRect(), touch.position) || 
					IsInArea(GamingScenceUIMgr.instance.oSlideBottomUI.guiTexture.GetScreenRect(), touch.position)) 
				{
					bSucced = true;
					break;
				}
			}
			
			if (!bSucced)
			{
				m_eCurJumpState = EuJump.enum_default;
				return;
			}
			// A start point is recorded only from the default state, so a swipe already in
			// progress is not restarted.
			if (touch.phase == TouchPhase.Began)
			{
				if (m_eCurJumpState == EuJump.enum_default)
				{
					vtStartPos = touch.position;
		  	  		vtStartTime = Time.time;
		  	  		m_eCurJumpState = EuJump.enum_ready;
				}
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				// Every later phase compares the current position with the start point, so a jump
				// fires as soon as the finger passes the threshold, before it is lifted.
				if (m_eCurJumpState == EuJump.enum_ready)
				{
					 vtEndPos = touch.position;
		   			 vtEndTime = Time.time;
		    		 if (GetTouchDir() == EuOperateDir.enum_jump)
		    		 {
		  				m_objHorse.m_bJump = true;
		    			bTouchJump = false;		
		    		 }
				}
			}
			// Ending or cancelling the touch lets the next touch begin a new swipe.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				m_eCurJumpState = EuJump.enum_default;
			}
		}
	}
	
	/// <summary>
	/// 底部护盾处理
	/// </summary>
    void EnableShield()
    {
		// The auto-jump and shield timers count down here once per frame.
		m_objHorse.fAutoJumpTime -= Time.deltaTime;
        m_objHorse.fShieldTime -= Time.deltaTime;
        if (m_objHorse.fShieldTime < 0)
        {
            if (bActiveShieldGameobject)
            {
                oShieldGameObject.active = false;
                bActiveShieldGameobject = false;
            }
        }
        else
        {
            if (!bActiveShieldGameobject)
            {
                oShieldGameObject.SetActiveRecursively(true);
                bActiveShieldGameobject = true;
            }
        }
    }
	
    /// <summary>
    /// 数值增减
    /// </summary>
    void DataArise()
    {
		// The add-speed timer keeps counting down during a jump, but speed and stamina changes are
		// skipped while jumping.
		m_objHorse.fAddSpeedTime -= Time.deltaTime;
        if(m_objHorse.m_bJump)//跳跃状态并不减少数值
        {
            return ;
        }
        // If the tool has expired or collisions forbid boosting, normal automatic recovery
        // applies. Otherwise the speed tool is reapplied.
        if (m_objHorse.fAddSpeedTime < 0 || bCollisionForbidAddSpeedIn1s)
        {
            m_objHorse.AutoRiseSpeed();
            m_objHorse.AutoRiseStamina();
        }
        else
        {
            AriseInUseAddSpeedTool();
        }
    }
	
	
	/// <summary>
	///  减速
	/// </summary>
	public void easy()
	{
		if (bIsEasy)
		{
			// Speed is reduced only while it is positive.
			if (m_objHorse.m_fCurSpeed > 0)
			{
                m_objHorse.DecreaseSpeed();
			}
		}
	}
	
	/// <summary>
	/// 处理减速按钮逻辑
	/// </summary>
	public void beginEasy()
	{
		bIsEasy = true;
		// Holding the slow-down button also sets AddSpeedEightSec.bManualDisable.
		AddSpeedEightSec.bManualDisable = true;
	}
	
	public void endEasy()
	{
		bIsEasy = false;
	}
	/// <summary>
	/// 超级加速
	/// </summary>
	public void push()
	{
		if(bIsPush)
		{
            m_objHorse.IncreaseSpeed();
            CTPCamera.m_oInstance.EnableBlur();
            // The camera blur is removed 0.5 s later by EndBlur.
            Invoke("EndBlur", 0.5f);
            endPush();
		}
	}
    
    void EndBlur()
    {
        CTPCamera.m_oInstance.DisableBlur();
    }
	/// <summary>
	/// 处理推加速按钮逻辑
	/// </summary>
	public void beginPush()
	{
        // Stops repeated beginPush calls from restarting the push animation before Update consumes
        // the flag.
        if (!bIsPush)
        {
    		bIsPush = true;
    		m_objHorse.bPlayPushAnimation = true;
    		m_bPumpForwardHorse = true;
        }
	}
	
	public void endPush()
	{
		bIsPush = false;
		m_bPumpForwardHorse = false;
	}
	
	/// <summary>
	/// 左方向按钮处理逻辑
	/// </summary>	
	public void beginLeft() 
	{
		bLeft = true;
	}
	
	public void endLeft()
	{
		bLeft = false;
	}
	
	/// <summary>
	/// 右方向按钮处理逻辑
	/// </summary>
		
	public void beginRight()
	{
		bRight = true;
	}
	
	public void endRight()
	{
		bRight = false;
	}
	
	public void left()
	{
        if (bLeft)
        {
            m_objHorse.left(m_TransformHorse);
            m_enum_direc = ENUM_OP_DIREC.enum_op_left;
        }
	}
	
	public void right()
	{
        if (bRight)
        {
            m_objHorse.right(m_TransformHorse);
		    m_enum_direc = ENUM_OP_DIREC.enum_op_right;
        }
		
	}
	
	void OnCollisionEnter(Collision other)
	{
        // During the basic tutorial, touching layer 17 while the jump UI is pending marks the
        // tutorial jump, advances the tutorial and skips normal collision handling.
        if (!CFileData.bCompleteBaseOperationOfTutorial)
        {
            if (oTutorial == null)
            {
                if (CTutorialBaseOperation.instance != null)
                {
                    oTutorial = CTutorialBaseOperation.instance.gameObject;
                }
                else
                {
                    return;
                }
				
            }
            
            if (oTutorial.GetComponent<CTutorialBaseOperation>().IsDealCurUI(EuCurActiveUI.enum_cur_active_ui_jump)
                && other.gameObject.layer == 17)
            {
                bTuritoalJump = true;
				oTutorial.GetComponent<CTutorialBaseOperation>().ActiveCurUI();
                return;
            }
        }
		
		
        // While the shield is active, only layers 19 and 26 reach the horse model and other
        // contacts are ignored.
        if (m_objHorse.fShieldTime > 0)
        {
            if (other.gameObject.layer != 19 && other.gameObject.layer != 26)
            {
                return;
            }
        }
        // Restarts the one-second wait before AriseInUseAddSpeedTool can boost again.
        pushTimeInUseAddTool = UnityEngine.Time.time;
        m_objHorse.OnCollisionEnter(m_TransformHorse, other);
	}
	
    
    float fShowExcellentTime = 0;
    void UnactiveExcellentJumpObj()
    {
        PerfectJump.bPlayDisappearAnimation = true;
    }
	
	static public bool bPlayExcellectAnimation = false;
    static public bool bTuritoalJump = false;
    public bool bEmergencyJumpAddSpeed = false;
    
	void OnCollisionStay(Collision other)
	{
		// The cast to object makes this a plain reference check, bypassing any overloaded ==
		// operator.
		if ((object)other == null)
		{
			return;
		}
		
        pushTimeInUseAddTool = UnityEngine.Time.time;
		m_objHorse.OnCollisionStay(m_TransformHorse, other);
        
	}
	
	void OnCollisionExit(Collision other)
	{
		m_objHorse.OnCollisionExit(other);
	}
	
	private void ShowTransitionUI()
	{
		if (bFirst)
		{
            	m_enum_direc = ENUM_OP_DIREC.enum_op_forward;
				GamingScenceUIMgr.instance.ActiveEndUI();
				GamingScenceUIMgr.instance.InactiveSmallMapUI();
				GamingScenceUIMgr.instance.InactiveOtherGamingUI();
            
			bFirst = false;
		}
	}
	
	public GameObject oSpeedLineParentGameObject;
	/// <summary>
	/// True means the speed lines are currently off and may be enabled. It starts false, so the
	/// first DisableSpeedLine call deactivates them.
	/// </summary>
	private bool bEnableSpeedLine = false;
	
	public void EnableSpeedLine()
	{
		if (bEnableSpeedLine)
		{
			if (oSpeedLineParentGameObject != null)
			{
				oSpeedLineParentGameObject.SetActiveRecursively(true);
			}
			bEnableSpeedLine = false;
		}
	}
	
	public void DisableSpeedLine()
	{
		if (!bEnableSpeedLine)
		{
			if (oSpeedLineParentGameObject != null)
			{
				oSpeedLineParentGameObject.SetActiveRecursively(false);
			}
			bEnableSpeedLine = true;
		}
	}
	
	protected CMatchFactory m_oMatchFactory;
	protected CMatchModel m_oMatchModel;
    
    public float fShowLineEffectSpeed;
    
    private void ShowAddSpeedEffect()
    {
			// The effect is skipped below speed 5.
			if (m_objHorse.m_fCurSpeed < 5)
			{
				return;
			}
		
	        if(m_bPumpForwardHorse)
	        {
	            // Moves the factor a deltaTime fraction of the way toward 1. For example, from 0
	            // with deltaTime 0.02 it becomes 0.02.
	            fPushForwardFactor = Mathf.Lerp(fPushForwardFactor,1f,Time.deltaTime);
	        }
	        else
	        {
	            fPushForwardFactor = Mathf.Lerp(fPushForwardFactor,0f,Time.deltaTime);
	        }
        nowPosition = originPosition.position + (forwardPosition.position - originPosition.position)*fPushForwardFactor;
        // Sets the position directly from the interpolated point instead of adding to it.
        m_TransformHorse.position = nowPosition;
    }
	
	public void SetCollisionForbidAddSpeed()
	{
        // Only the first call schedules a reset, so the flag always clears 1 s after that first
        // call.
        if (!bCollisionForbidAddSpeedIn1s)
        {
    		bCollisionForbidAddSpeedIn1s = true;
    		Invoke("ResetCollisionForbidAddSpeed", 1);
        }
	}

	public void ResetCollisionForbidAddSpeed()
	{
		bCollisionForbidAddSpeedIn1s = false;
	}
	
    public bool bCollisionForbidAddSpeedIn1s = false;
	
	public bool IsInArea(Rect rect, Vector2 vtPoint)
	{
		// The bounds are strict, so a touch exactly on an edge counts as outside.
		if (vtPoint.x <= rect.xMin || vtPoint.x >= rect.xMax || vtPoint.y <= rect.yMin || vtPoint.y >= rect.yMax) return false;
		
		return true;
	}
	
	
	void DisableJumpOfTutorial()
	{
        if (oTutorial == null)
        {
            if (CTutorialBaseOperation.instance != null)
            {
                oTutorial = CTutorialBaseOperation.instance.gameObject;
            }
            else
            {
                return;
            }
            
        }
        // Hides the tutorial's jump prompt if it is the current tutorial UI.
        if (!CFileData.bCompleteBaseOperationOfTutorial)
        {
			if (oTutorial.GetComponent<CTutorialBaseOperation>().IsDealCurUI(EuCurActiveUI.enum_cur_active_ui_jump))
			{
				oTutorial.GetComponent<CTutorialBaseOperation>().DisableCurUI();
			}
        }
	}
	
	
	public EuOperateDir GetTouchDir()
	{
		// Both screen points are projected at depth 2 from the main camera, so fMinVertiDis is
		// measured in world units at that depth.
		Vector3 vtEndWorldPos = Camera.main.ScreenToWorldPoint(new Vector3(vtEndPos.x, vtEndPos.y, 2));
    	Vector3 vtStartWorldPos = Camera.main.ScreenToWorldPoint(new Vector3(vtStartPos.x, vtStartPos.y, 2));
		
    	// Movement past the threshold along either axis counts as a jump. For example, dy = 0.3
    	// with dx = 0 returns enum_jump.
    	if (Mathf.Abs(vtEndWorldPos.y - vtStartWorldPos.y) > fMinVertiDis || Mathf.Abs(vtEndWorldPos.x - vtStartWorldPos.x) > fMinVertiDis) return EuOperateDir.enum_jump;
    	else return EuOperateDir.enum_none;
	}
	
	/// <summary>
	/// 吸引小马蹄
	/// </summary>
    void AttractCoin()
    {
        fMagnetTime -= Time.deltaTime;
        if (fMagnetTime > 0)
        {
            // Only the x and z coordinates are passed, so height is ignored when attracting coins.
            oMgrPool.SetAttractCoin(m_TransformHorse.position.x, m_TransformHorse.position.z);
        }
    }
}
