/*
 * Turns player input into horse actions on the shared CPlayer and keeps the race HUD current.
 * Buttons, keyboard, device tilt and vertical swipes are handled here, and the HUD is redrawn
 * every 0.05 s. Awake finds the operation and display parents and loads the two bar textures.
 * findTransform attaches ClickButtons tagged with sign numbers, and Start links the player, looks
 * up the display widgets, sizes the bars and starts the repeating UiShow; Start and the first
 * Update already use the left/right button fields, so findTransform must have run before them. Per
 * frame, Update chooses between pause, race-end cleanup, tilt steering, keyboard steering and
 * tutorial checks. Button events arrive through commonTouchButton, commonClickButton and
 * commonLeaveButton, all switched on m_iSign, and everything reads or writes the static race state
 * in GameLogic.
 */
using UnityEngine;
using System.Text;

public class UiPlayerGaming : UI_Logic {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy only while it still points at this object, so a newer
	/// instance is never wiped by an older one being destroyed.
	/// </summary>
	public static UiPlayerGaming instance;

	private CAudio m_oAudio;

    /// <summary>
    /// Per-power-up press latch: it stays ready until commonTouchButton accepts a press, then stays
    /// begin until commonLeaveButton resets it, so repeated touch calls during one held press
    /// return true without re-checking the effect timer.
    /// </summary>
    enum EuClickEquipState
    {
        enum_equip_click_ready,
        enum_equip_click_begin
    }
	
	//显示ui赋值
	GameObject objGamingDisplayUi;
	
	//控制上层父物体(用于触摸点击区域的限定)
	GameObject oGamingOpParent;

	//触屏操作按钮
	ClickButton clickbtnPush;
	ClickButton clickbtnEasy;
	ClickButton clickbtnSkill;
	ClickButton clickbtnPause;
	ClickButton clickbtnLeft;
	ClickButton clickbtnRight;
	ClickButton clickbtnAddSpeed;
	ClickButton clickbtnShield;
	ClickButton clickbtnAutoJump;

	/// <summary>
	/// Time.time of the last accepted push and of the last easy start; PushButtonDown and
	/// EasyButtonDown compare against them for their one-second windows.
	/// </summary>
	float fLeavePush;
	float fLeaveEasy;
	/// <summary>
	/// Swipe start and end in screen pixels, written by HandleInPC or HandleControls and read by
	/// GetTouchDir.
	/// </summary>
	Vector2 vtEndPos;
	Vector2 vtStartPos;
	/// <summary>
	/// Android swipe state: default until a touch begins inside a slide strip, then ready until a
	/// touch is found outside both strips.
	/// </summary>
	EuJump m_EuCurJumpState;
	/// <summary>
	/// Scratch ratio reused by UiShow, first for stamina and then for speed, so it holds the speed
	/// ratio after each tick.
	/// </summary>
	float fShowPercent;
	/// <summary>
	/// Previous tilt factor kept by SetRotateFactor for averaging with the next reading.
	/// </summary>
	float factorLast;
	Vector2 vtFirst;
	EuClickEquipState euAddSpeedToolState;
	EuClickEquipState euShieldToolState;
	EuClickEquipState euAutoJumpState;
	/// <summary>
	/// Reused every UiShow tick: cleared and refilled with the three task lines.
	/// </summary>
	StringBuilder strTask;
	
	//Texture 
	Texture textureRedFlag;
	Texture textureDefaultFlag;

	//GUIText
	GUIText textTask1;
    GUIText AddSdCount;
    /// <summary>
    /// Static so other code can request a refresh: while true, the next Update shows or hides the
    /// left/right buttons to match CFileData.bGravity and then clears it.
    /// </summary>
    public static bool bRefreshControl = true;

    GUIText shieldCount;
    GUIText autoJumpCount;

    GUITexture textureSpeedValue;
    GUITexture textureStaminaValue;

    GUIText guitextSpeed;

    GameObject speedBackground;

    /// <summary>
    /// Each bar is drawn by assigning one of these rects as the GUITexture pixelInset; only the
    /// width changes after Start. The colours are working copies whose alpha is pulsed and written
    /// back.
    /// </summary>
    Rect m_oRectSpeed;
    Color m_colorSpeed;
    Rect m_oRectStamina;
    Color m_colorStamina;
    /// <summary>
    /// Full bar width in pixels, taken from the screen rect of the "value" background; a ratio of 1
    /// fills it.
    /// </summary>
    float valueLength;

	CPlayer player;

    /// <summary>
    /// The two flags have opposite senses: the speed flag is true while the default texture shows,
    /// the stamina flag is true while the red one shows. Starting both true makes the first stamina
    /// tick at or above 0.25 apply the default texture and 0.5 alpha.
    /// </summary>
    private bool bShowDefaultTextureSpeed = true;
    private bool bShowDefaultTextureStamina = true;

    /// <summary>
    /// Returns the button object's transform position so other code can place things relative to
    /// the push button; the two getters below do the same for the add-speed and left buttons.
    /// </summary>
    public Vector3 GetPushBtnInScreenPos()
    {
        return clickbtnPush.transform.position;
    }

    public Vector3 GetAddSpeedToolInScreenPos()
    {
        return clickbtnAddSpeed.transform.position;
    }

    public Vector3 GetLeftBtnInScreenPos()
    {
        return clickbtnLeft.transform.position;
    }

	/// <summary>
	/// Iterating a Transform yields its direct children, and
	/// GetComponentInChildren&lt;Transform&gt; returns this object's own Transform, so only
	/// immediate children named exactly "UigamingOp" or "UigamingShow" are picked up.
	/// </summary>
	void Awake ()
    {
		instance = this;
		foreach (Transform child in GetComponentInChildren<Transform>()) {
			if(child.name.Equals("UigamingOp"))
			{
				oGamingOpParent = child.gameObject;
			}
			else if(child.name.Equals("UigamingShow"))
			{
				objGamingDisplayUi = child.gameObject;
			}
		}
		// The "as Texture" casts leave a field null if the resource is missing.
		textureRedFlag = Resources.Load ("Texture/redEnergy") as Texture;
		textureDefaultFlag = Resources.Load("Texture/blueEnergy") as Texture;
	}

	void OnDestroy()
	{
		// Compare before clearing so destroying a stale copy does not remove a live instance.
		if (instance == this) {
			instance = null;
		}
	}

	// Use this for initialization
	void Start ()
    {
		player = CPlayer.m_oInstance;
		// Registers this UI on the player so player-side code can reach it; it relies on
		// CPlayer.m_oInstance already existing when Start runs.
		player.oGamingUI = this;
		strTask = new StringBuilder ();

		m_oAudio = CGameScenceAudio.m_oInstance;

		Init ();
		fLeavePush = Time.time;
		fLeaveEasy = Time.time;
		// InitUiData must run before the bar setup below, because it fills speedBackground and
		// both value textures.
		InitUiData ();
        // Both bars use the background's height and the same full width. Each starts at its
        // current ratio so the first eased tick does not sweep from full width; for example,
        // stamina 50 of max 100 with valueLength 200 gives an initial width of 100.
        valueLength = speedBackground.guiTexture.GetScreenRect().width;
        m_oRectStamina = new Rect(textureStaminaValue.pixelInset.x, textureStaminaValue.pixelInset.y, valueLength, speedBackground.guiTexture.GetScreenRect().height);
        m_oRectStamina.width = player.m_objHorse.m_fCurStamina / player.m_objHorse.m_oHorseEntity.m_fMaxStamina * valueLength;
        m_oRectSpeed = new Rect(textureSpeedValue.pixelInset.x, textureSpeedValue.pixelInset.y, valueLength, speedBackground.guiTexture.GetScreenRect().height);
        m_oRectSpeed.width = player.m_objHorse.m_fCurSpeed / player.m_objHorse.m_oHorseEntity.m_fMaxSpeed * valueLength;
        m_colorSpeed = textureSpeedValue.color;
        m_colorStamina = textureStaminaValue.color;

        // In tilt mode the on-screen turn buttons are hidden, since GravityControl drives turning.
        if (CFileData.bGravity)
        {
            clickbtnLeft.gameObject.SetActiveRecursively(false);
            clickbtnRight.gameObject.SetActiveRecursively(false);
        }

        // First HUD refresh after 0.1 s, then every 0.05 s, i.e. twenty times a second,
        // independent of the frame rate.
        InvokeRepeating("UiShow", 0.1f, 0.05f);
        euAddSpeedToolState = EuClickEquipState.enum_equip_click_ready;
        euAutoJumpState = EuClickEquipState.enum_equip_click_ready;
        euShieldToolState = EuClickEquipState.enum_equip_click_ready;
	}

    /// <summary>
    /// Minimum upward swipe, in world units at depth 2 from the main camera, that GetTouchDir
    /// accepts as a jump.
    /// </summary>
    float fMinVertiDis = 0.45f;
    /// <summary>
    /// bUp and bStaminaUp give each pulsing bar's alpha direction. The bFirst flags are true until
    /// a turn hold starts; that first frame stamps the hold start time, and Left/RightButtonUp set
    /// them back.
    /// </summary>
    bool bUp = true;
    bool bStaminaUp = true;
    bool bFirstLeft = true;
    bool bFirstRight = true;
	// Update is called once per frame
	void Update ()
    {
        // Applies a control-mode change once rather than every frame.
        if (bRefreshControl)
        {
            if (CFileData.bGravity)
            {
                clickbtnLeft.gameObject.SetActiveRecursively(false);
                clickbtnRight.gameObject.SetActiveRecursively(false);
            }
            else
            {
                clickbtnLeft.gameObject.SetActiveRecursively(true);
                clickbtnRight.gameObject.SetActiveRecursively(true);
            }
            bRefreshControl = false;
        }

        // Escape pauses only while racing, and the frame ends there so no input is handled after
        // the pause begins.
        if (InputAndroidEscape() && GameLogic.m_euRaceState == EuRaceState.racing)
        {
            OnDealPause();
            return;
        }

        // After the race ends, the magnet icon is hidden once (setting the timer to -1 prevents
        // repeats) and both turns are released every frame, so the horse cannot keep steering.
        if (GameLogic.m_euRaceState == EuRaceState.raceEnd)
        {
            if(CPlayer.fMagnetTime > 0)
            {
                DeactiveMagnetIconUI();
                CPlayer.fMagnetTime = -1;
            }
            LeftButtonUp();
            RightButtonUp();
            return;
        }

        // The magnet timer counts down in any state that reaches this point, pause included; once
        // below zero the icon is hidden on every frame.
        CPlayer.fMagnetTime -= Time.deltaTime;
        if (CPlayer.fMagnetTime < 0)
        {
            DeactiveMagnetIconUI();
        }

        // While paused, turns are released each frame; the tilt and keyboard handlers below still
        // run afterwards.
        if (GameLogic.m_euRaceState == EuRaceState.racePause)
        {
            LeftButtonUp();
            RightButtonUp();
        }
        if(CFileData.bGravity)
        {
            GravityControl();
        }

        // Keyboard control is read on every platform except Android.
        if(Application.platform != RuntimePlatform.Android)
        {
            ManualControl();
        }

        if (!CFileData.bCompleteBaseOperationOfTutorial)
        {
            RotateOfTutorial();
        }

        // Swipe-to-jump detection is only driven from here during the jump tutorial step while the
        // player is flagged as allowed to jump there.
        if (!CFileData.bCompleteBaseOperationOfTutorial && CTutorialBaseOperation.instance != null &&
            CTutorialBaseOperation.instance.IsDealCurUI(EuCurActiveUI.enum_cur_active_ui_jump) && CTutorialBaseOperation.instance.bTouchJumpTutorial)
        {
            JumpOfTutorial();
        }
	}

    /// <summary>
    /// Uses the horse at index CommonData.m_AiCount, the same entry GetTaskProgress reads for
    /// progress. Once it passes z 130 during the tilt- or button-rotate tutorial step, the race is
    /// paused, turns are released and the step's UI is shown; this repeats every frame while those
    /// conditions hold.
    /// </summary>
    void RotateOfTutorial()
    {
        if (GameLogic.instance.m_InstanHorse.m_arrHorsePos[CommonData.m_AiCount].position.z > CommonData.m_fHalfStraFieldLen)
        {
            if ((!CFileData.bCompleteBaseOperationOfTutorial && CTutorialBaseOperation.instance.IsDealCurUI(EuCurActiveUI.enum_cur_active_gravity_rotate))
                || CTutorialBaseOperation.instance.IsDealCurUI(EuCurActiveUI.enum_cur_active_ui_rotate))
            {
                GameLogic.m_euRaceState = EuRaceState.racePause;
                this.LeftButtonUp();
                this.RightButtonUp();
                CTutorialBaseOperation.instance.ActiveCurUI();
            }
        }
    }

    /// <summary>
    /// Same swipe handling as normal play, chosen per platform by TouchScreen.
    /// </summary>
    void JumpOfTutorial()
    {
        this.TouchScreen();
    }

    /// <summary>
    /// Keys mirror the buttons. Holding A/Left or D/Right stamps the hold start on the first frame
    /// and feeds the hold time into SetRotateFactor every frame, so turning strengthens the longer
    /// the key is held. Release is acted on only in the frame the key comes up.
    /// </summary>
    void ManualControl()
    {
        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            PushButtonDown();
        }
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            if (bFirstLeft)
            {
                fManualLeftTime = Time.time;
                bFirstLeft = false;
            }
            SetRotateFactor(Time.time - fManualLeftTime);
            LeftButtonDown();
        }
        else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow))
        {
            LeftButtonUp();
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            if (bFirstRight)
            {
                fManualRightTime = Time.time;
                bFirstRight = false;
            }
            SetRotateFactor(Time.time - fManualRightTime);
            RightButtonDown();
        }
        else if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            RightButtonUp();
        }
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            EasyButtonDown();
        }
        else if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow))
        {
            EasyButtonUp();
        }

        // Space jumps only when the player has bTouchJump set, and clears it, so each grant gives
        // one jump.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (player.bTouchJump)
            {
                player.m_objHorse.m_bJump = true;
                player.bTouchJump = false;
            }
        }
    }

    /// <summary>
    /// The sign of the accelerometer x reading is flipped so that positive values press left and
    /// negative values press right. Readings within ±0.05 release both sides.
    /// </summary>
    void GravityControl()
    {
        if (!CFileData.bGravity)
        {
            return;
        }
        float curOrientaion = -Input.acceleration.x;
        // During the paused tilt tutorial, any tilt past the dead zone schedules the tutorial step
        // to close half a second later.
        if (!CFileData.bCompleteBaseOperationOfTutorial && CTutorialBaseOperation.instance != null && CTutorialBaseOperation.instance.bRotateTutorial 
            && GameLogic.m_euRaceState == EuRaceState.racePause && Mathf.Abs(curOrientaion) > 0.05f)
        {
            Invoke("DisableGravityRotate", 0.5f);
        }
        // The factor is set before a side is chosen, so either direction gets the same magnitude
        // for the same tilt.
        SetRotateFactor(curOrientaion);
        if(curOrientaion > 0.05f)
        {
            this.RightButtonUp();
            this.LeftButtonDown();
        }
        else if(curOrientaion < -0.05f)
        {
            this.LeftButtonUp();
            this.RightButtonDown();
        }
        else
        {
            this.RightButtonUp();
            this.LeftButtonUp();
        }
    }

    void DisableGravityRotate()
    {
        CTutorialBaseOperation.instance.DisableCurUI();
    }

	/// <summary>
	/// Matches only direct children of the display object. The first three names are compared
	/// case-insensitively and the rest exactly; any name not found leaves its field null.
	/// </summary>
	void InitUiData()
	{
		foreach (Transform child in objGamingDisplayUi.GetComponentInChildren<Transform>()) {
            if (child.gameObject.name.ToLower().Equals("speedvalue"))
            {
                textureSpeedValue = child.gameObject.guiTexture;
            }
            else if (child.gameObject.name.ToLower().Equals("staminavalue"))
            {
                textureStaminaValue = child.gameObject.guiTexture;
            }
			else if(child.gameObject.name.ToLower().Equals("value"))
			{
				speedBackground = child.gameObject;
			}
			else if(child.gameObject.name.Equals("speed"))
			{
				guitextSpeed = child.gameObject.guiText;
			}
			else if (child.gameObject.name.Equals ("TextTask1")) 
			{
				textTask1 = child.gameObject.guiText;
			}
            else if (child.gameObject.name.Equals("AddSdCount"))
            {
                AddSdCount = child.gameObject.guiText;
            }
            else if (child.gameObject.name.Equals("shieldCount"))
            {
                shieldCount = child.gameObject.guiText;
            }
            else if (child.gameObject.name.Equals("autoJumpCount"))
            {
                autoJumpCount = child.gameObject.guiText;
            }
		}
	}

    /// <summary>
    /// Runs on the InvokeRepeating schedule set in Start. Each power-up counter shows its count
    /// when above zero. At zero it shows a larger "+" at a slightly lower position, since an empty
    /// counter opens the shop when clicked.
    /// </summary>
    void UiShow()
    {
        if (CFileData.iToolAddSpeedCount > 0)
        {
            AddSdCount.text = CFileData.iToolAddSpeedCount.ToString();
            AddSdCount.transform.position = new Vector3(0.96f, 0.666f, 2f);
            AddSdCount.transform.localScale = new Vector3(0.8f, 1.2f, 1);
        }
        else
        {
            AddSdCount.text = "+";
            AddSdCount.transform.position = new Vector3(0.965f, 0.610f, 2f);
            AddSdCount.transform.localScale = new Vector3(1.5f, 3f, 1);
        }

        if (CFileData.iToolShieldCount > 0)
        {
            shieldCount.text = CFileData.iToolShieldCount.ToString();
            shieldCount.transform.position = new Vector3(0.96f, 0.516f, 2f);
            shieldCount.transform.localScale = new Vector3(0.8f, 1.2f, 1);
        }
        else
        {
            shieldCount.text = "+";
            shieldCount.transform.position = new Vector3(0.965f, 0.460f, 2f);
            shieldCount.transform.localScale = new Vector3(1.5f, 3f, 1);
        }

        if (CFileData.iToolAutoJumpCount > 0)
        {
            autoJumpCount.text = CFileData.iToolAutoJumpCount.ToString();
            autoJumpCount.transform.position = new Vector3(0.96f, 0.363f, 2f);
            autoJumpCount.transform.localScale = new Vector3(0.8f, 1.2f, 1);
        }
        else
        {
            autoJumpCount.text = "+";
            autoJumpCount.transform.position = new Vector3(0.965f, 0.305f, 2f);
            autoJumpCount.transform.localScale = new Vector3(1.5f, 3f, 1);
        }

        //speed(测试用)
        guitextSpeed.text = ((int)(player.m_objHorse.m_fCurSpeed * 7f)).ToString()+"\n";
        guitextSpeed.text += ((int)player.m_objHorse.m_fCurStamina).ToString();



        // 耐力值
        fShowPercent = player.m_objHorse.m_fCurStamina / player.m_objHorse.m_oHorseEntity.m_fMaxStamina;
        // Eases the width toward the target with factor 6·deltaTime. For example, width 100,
        // target 50 and deltaTime 0.02 give t 0.12 and a new width of 100 + (50 − 100)·0.12 = 94.
        m_oRectStamina.width = Mathf.Lerp(m_oRectStamina.width, fShowPercent * valueLength, 6f * Time.deltaTime);
        // 耐力值取值小于0.25才会闪烁
        if (fShowPercent < 0.25f && !bShowDefaultTextureStamina)
        {
            textureStaminaValue.texture = textureRedFlag;
            bShowDefaultTextureStamina = true;
        }
        else if (fShowPercent >= 0.25f && bShowDefaultTextureStamina)
        {
            textureStaminaValue.texture = textureDefaultFlag;
            bShowDefaultTextureStamina = false;

            m_colorStamina.a = 0.5f;
            textureStaminaValue.color = m_colorStamina;
        }
        // 耐力值取值小于0.245，闪烁
        if (fShowPercent < 0.245f)
        {
            // Alpha moves by 2 per second between the bounds just above 0.7 and just below 0.2;
            // from 0.5 it reaches 0.7 in about 0.1 s.
            if (bStaminaUp)
            {
                m_colorStamina.a += Time.deltaTime * 2f;
                if (m_colorStamina.a > 0.7f)
                {
                    bStaminaUp = false;
                }
            }
            else
            {
                m_colorStamina.a -= Time.deltaTime * 2f;
                if (m_colorStamina.a < 0.2f)
                {
                    bStaminaUp = true;
                }
            }
            textureStaminaValue.color = m_colorStamina;
        }
        
        // Writing the rect back is what changes the drawn bar; editing m_oRectStamina alone has no
        // visible effect.
        textureStaminaValue.pixelInset = m_oRectStamina;


        // 速度值
        fShowPercent = player.m_objHorse.m_fCurSpeed / player.m_objHorse.m_oHorseEntity.m_fMaxSpeed;
        m_oRectSpeed.width = Mathf.Lerp(m_oRectSpeed.width, fShowPercent * valueLength, 6f * Time.deltaTime);
        // 速度值取值大于0.75才会闪烁
        if (fShowPercent > 0.75f && bShowDefaultTextureSpeed)
        {
            textureSpeedValue.texture = textureRedFlag;
            bShowDefaultTextureSpeed = false;
        }
        else if (fShowPercent <= 0.75f && !bShowDefaultTextureSpeed)
        {
            textureSpeedValue.texture = textureDefaultFlag;
            bShowDefaultTextureSpeed = true;

            m_colorSpeed.a = 0.5f;
            textureSpeedValue.color = m_colorSpeed;
        }
        // 速度值取值大于0.76，闪烁
        if (fShowPercent > 0.76f)
        {
            if (bUp)
            {
                m_colorSpeed.a += Time.deltaTime * 2f;
                if (m_colorSpeed.a > 0.7f)
                {
                    bUp = false;
                }
            }
            else
            {
                m_colorSpeed.a -= Time.deltaTime * 2f;
                if (m_colorSpeed.a < 0.2f)
                {
                    bUp = true;
                }
            }
            textureSpeedValue.color = m_colorSpeed;
        }
        
        textureSpeedValue.pixelInset = m_oRectSpeed;


        // Empties the builder in place so one instance is reused on every tick.
        if (strTask.Length > 0)
        {
            strTask.Remove(0, strTask.Length);
        }
        
        // Each line is the level's task text followed by its progress suffix, indexed by
        // ChooseLevel.m_iLevelNum; the suffix supplies the line break.
        strTask.Append(LevelInformation.GetTaskOne(ChooseLevel.m_iLevelNum) + 
            GetTaskProgress(LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euTaskOne, LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sParamTaskOne));
        strTask.Append(LevelInformation.GetTaskTwo(ChooseLevel.m_iLevelNum) + 
            GetTaskProgress(LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euTaskTwo, LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sParamTaskTwo));
        strTask.Append(LevelInformation.GetTaskThree(ChooseLevel.m_iLevelNum) + 
            GetTaskProgress(LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euTaskThree, LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sParamTaskThree));

        textTask1.text = strTask.ToString();

        // Without an OtherGamingUI instance, the other gaming UI is switched on and straight off
        // and the tick ends, so the timer labels are only written on a tick where the instance is
        // set.
        if (OtherGamingUI.instance == null)
        {
            GamingScenceUIMgr.instance.ActiveOtherGamingUI();
            GamingScenceUIMgr.instance.InactiveOtherGamingUI();
            return;
        }
        // Timers are truncated: 4.9 s shows "4". A label is written only while its value is above
        // zero, so after expiry it keeps its last text (usually "1") and the Deactive methods hide
        // its shell.
        int iLeftTime = (int)player.m_objHorse.fAddSpeedTime;
        if (iLeftTime > 0)
        {
            OtherGamingUI.instance.textAddSpeedLifeTime.text = iLeftTime.ToString();
        }
        iLeftTime = (int)player.m_objHorse.fAutoJumpTime;
        if (iLeftTime > 0)
        {
            OtherGamingUI.instance.textAutoJumpLifeTime.text = iLeftTime.ToString();
        }
        iLeftTime = (int)player.m_objHorse.fShieldTime;
        if (iLeftTime > 0)
        {
            OtherGamingUI.instance.textShieldLifeTime.text = iLeftTime.ToString();
        }
    }

    /// <summary>
    /// A negative task type means no task and yields an empty string. Counting tasks append
    /// "current / target" from the player's horse; for a jump task with 3 successes and param 5 the
    /// result is "   3 / 5\n". Tasks with no counter return just the line break.
    /// </summary>
    string GetTaskProgress(EuTaskType taskType, short taskParam)
    {
        if (taskType < 0)
        {
            return string.Empty;
        }
        CHorse curHorse = GameLogic.instance.m_InstanHorse.m_arrHorse[CommonData.m_AiCount];
        switch (taskType)
        {
            case EuTaskType.enum_tasktype_runalltheway:
                return "\n";
            case EuTaskType.enum_tasktype_jumpbar:
                return "   " + curHorse.m_iJumpTimesSuccess + " / " + taskParam + "\n";
            case EuTaskType.enum_tasktype_collectcoins:
                return "   " + curHorse.m_iCoinCount + " / " + taskParam + "\n"; 
            case EuTaskType.enum_tasktype_completeontime:
                return "   " + curHorse.GetSecondData() + " / " + taskParam + "s \n";
            case EuTaskType.enum_tasktype_morethanrank:
                return "\n";
            case EuTaskType.enum_task_across_all_barrier:
                return "\n";
            case EuTaskType.enum_tasktype_gainaddspeedtool:
                return "   "+curHorse.m_iHitAriseSpeedToolTimes + " / " + taskParam + "\n";
            case EuTaskType.enum_tasktype_perfectjumpnum:
                return "   " + curHorse.m_iPerfectJumpCount + " / " + taskParam + "\n";
            default:
                return string.Empty;
        }
    }

	public override void findTransform ()
    {//寻找预存物体 按钮、摄像机、系统数据
		// The hierarchy is activated first because GetComponentsInChildren without includeInactive
		// skips inactive objects; the search includes this object and all descendants.
		gameObject.SetActiveRecursively(true);
		foreach (Transform trans in GetComponentsInChildren<Transform>())
        {
			// Each matching object gets a new ClickButton, so this must run once per object; a
			// second call adds a second component. Push through right get fixed signs 1–6, which
			// bDealTouch and the switches rely on. The three power-ups take their signs from
			// CommonData and are matched by exact name.
			if (trans.name.ToLower().Equals("push"))
            {
				clickbtnPush =  trans.gameObject.AddComponent<ClickButton>();
                clickbtnPush.m_iSign = CommonData.iSkillPush;
                commonClickBtnSet(clickbtnPush);
			}
			else if (trans.name.ToLower().Equals("easy"))
            {
				clickbtnEasy =  trans.gameObject.AddComponent<ClickButton>();
                clickbtnEasy.m_iSign = CommonData.iSkillEasy;
                commonClickBtnSet(clickbtnEasy);
			}
			else if (trans.name.ToLower().Equals("skill"))
            {
				clickbtnSkill =  trans.gameObject.AddComponent<ClickButton>();
                clickbtnSkill.m_iSign = 3;
                commonClickBtnSet(clickbtnSkill);
			}
			else if (trans.name.ToLower().Equals("pause"))
            {
				clickbtnPause =  trans.gameObject.AddComponent<ClickButton>();
                clickbtnPause.m_iSign = CommonData.iSkillPause;
                commonClickBtnSet(clickbtnPause);
			}
			else if (trans.name.ToLower().Equals("left"))
            {
				clickbtnLeft =  trans.gameObject.AddComponent<ClickButton>();
                clickbtnLeft.m_iSign = CommonData.iSkillLeft;
                commonClickBtnSet(clickbtnLeft);
			}
			else if (trans.name.ToLower().Equals("right"))
            {
				clickbtnRight =  trans.gameObject.AddComponent<ClickButton>();
                clickbtnRight.m_iSign = CommonData.iSkillRight;
                commonClickBtnSet(clickbtnRight);
			}
            else if (trans.gameObject.name.Equals("shield"))
            {
                clickbtnShield = trans.gameObject.AddComponent<ClickButton>();
                clickbtnShield.m_iSign = CommonData.iSkillShield;
                commonClickBtnSet(clickbtnShield);
            }
            else if (trans.gameObject.name.Equals("autoJump"))
            {
                clickbtnAutoJump = trans.gameObject.AddComponent<ClickButton>();
                clickbtnAutoJump.m_iSign = CommonData.iSkillAutoJump;
                commonClickBtnSet(clickbtnAutoJump);
            }
            else if (trans.gameObject.name.Equals("addSpeed"))
            {
                clickbtnAddSpeed = trans.gameObject.AddComponent<ClickButton>();
                clickbtnAddSpeed.m_iSign = CommonData.iSkillAddSpeed;
                commonClickBtnSet(clickbtnAddSpeed);
            }
		}
	}
	
	public void commonClickBtnSet( ClickButton clickBtn)
    {
		commonClickBtnDelegateSet (clickBtn);
	}

	/// <summary>
	/// Determines whether this instance can deal touch the specified clickID.
	/// </summary>
	/// <returns><c>true</c> if this instance can deal touch the specified clickID; otherwise, <c>false</c>.</returns>
	/// <param name="clickID">Click I.</param>
	bool bDealTouch(int clickID)
	{
		// While racing every sign is accepted. Otherwise only tutorial steps pass: the push button
		// (sign 1) during the push step, the turn buttons (5 and 6) during the rotate tutorial,
		// and sign 7 during the add-speed tutorial on level index 3. Anything else is rejected
		// while paused or after the race.
		bool bResult = false;
		// 如果是比赛中则直接返回true
		if (GameLogic.m_euRaceState == EuRaceState.racing)
        {
			return true;
		}

		switch(clickID)
		{
		case CommonData.iSkillPush: //点击音速口哨按钮，可以对AI和自己使用
				// 第一章节的节奏教学，只有再回到自身角色时才可以点击
			if(!CFileData.bCompleteBaseOperationOfTutorial && CTutorialBaseOperation.instance.IsDealCurUI(EuCurActiveUI.enum_cur_active_ui_push))
			{
				bResult = true;
			}
			break;
		case CommonData.iSkillLeft: // 左转
		case CommonData.iSkillRight: // 右转
			if(!CFileData.bCompleteBaseOperationOfTutorial && CTutorialBaseOperation.instance.bRotateTutorial)
			{
				bResult = true;
			}
			break;
		case CommonData.iSkillAddSpeed: // 点击道具，使用加速道具
			if(ChooseLevel.m_iLevelNum == 3 && !CFileData.bUseAddSpeedToolTutorial 
			   && CTutorialBaseOperation.instance.bUseAddSpeedToolTutorial)
			{
				bResult = true;
			}
			break;
		default:
			break;
		}
		return bResult;
	}
	
	public override bool commonTouchButton(BaseButton baseObj)
    {
		// Presses that the race-state and tutorial gate rejects get no action and return false.
		if( !bDealTouch(baseObj.m_iSign) )
        {
			return false;
		}

        switch (baseObj.m_iSign)
        {
	        case CommonData.iSkillPush 	://音速口哨 推
                PushButtonDown();
                DisablePushChapterTutorial();
                break;
	        case CommonData.iSkillEasy	://音速口哨 拉
                // Once per press, as S's key down: the calls ClickButton makes while the press is held don't repeat it.
                if (baseObj.m_euNewOpState == BaseButton.EuOpertaeState.ENUM_WAIT)
                {
                    m_oAudio.PlaySound(EuAudioType.enum_type_easy);
                    EasyButtonDown();
                }
                break;
            case CommonData.iSkillPause:// 暂停按钮
                break;
            case CommonData.iSkillRight://右转
                // Button turns use the same hold timing as the keyboard, and releasing the
                // opposite side first ensures only one turn is active.
                if (bFirstRight)
                {
                    fManualRightTime = Time.time;
                    bFirstRight = false;
                }
                SetRotateFactor(Time.time - fManualRightTime);
                LeftButtonUp();
                RightButtonDown();
                DisableManualRotateChapterTutorial();
                break;
            case CommonData.iSkillLeft://左转
                if (bFirstLeft)
                {
                    fManualLeftTime = Time.time;
                    bFirstLeft = false;
                }
                SetRotateFactor(Time.time - fManualLeftTime);
                RightButtonUp();
                LeftButtonDown();
                DisableManualRotateChapterTutorial();
		        break;
            case CommonData.iSkillAddSpeed:// 使用加速道具
                // This only latches the press; the power-up is spent in commonClickButton. Off
                // Android, the press is accepted whenever the effect timer is negative, i.e. not
                // already running. On Android it also needs a touch in its Began phase inside the
                // button's rect. While latched, calls return true until commonLeaveButton resets
                // the state.
                if(euAddSpeedToolState == EuClickEquipState.enum_equip_click_ready)
                {
                    if (Application.platform != RuntimePlatform.Android)
                    {
                        if (player.m_objHorse.fAddSpeedTime < 0f)
                        {
                            euAddSpeedToolState = EuClickEquipState.enum_equip_click_begin;
                            return true;
                        }
                    }
                    else
                    {
                        Touch curTouch;
                        for (int index = 0; index < Input.touchCount; index++)
                        {
                            curTouch = Input.touches[index];
                            if (curTouch.phase == TouchPhase.Began)
                            {
                                if (IsInArea(clickbtnAddSpeed.rect, curTouch.position) && player.m_objHorse.fAddSpeedTime < 0f)
                                {
                                    euAddSpeedToolState = EuClickEquipState.enum_equip_click_begin;
                                    return true;
                                }
                            }
                        }
                    }
                }
                else if (euAddSpeedToolState == EuClickEquipState.enum_equip_click_begin)
                {
                    return true;
                }
                return false;
            case CommonData.iSkillAutoJump:// 使用自动跳道具
                // Same latch rules as the add-speed case, using the auto-jump timer and button
                // rect.
                if(euAutoJumpState == EuClickEquipState.enum_equip_click_ready)
                {
                    if (Application.platform != RuntimePlatform.Android)
                    {
                        if (player.m_objHorse.fAutoJumpTime < 0f)
                        {
                            euAutoJumpState = EuClickEquipState.enum_equip_click_begin;
                            return true;
                        }
                    }
                    else
                    {
                        Touch curTouch;
                        for (int index = 0; index < Input.touchCount; index++)
                        {
                            curTouch = Input.touches[index];
                            if (curTouch.phase == TouchPhase.Began)
                            {
                                if (IsInArea(clickbtnAutoJump.rect, curTouch.position) && player.m_objHorse.fAutoJumpTime < 0f)
                                {
                                    euAutoJumpState = EuClickEquipState.enum_equip_click_begin;
                                    return true;
                                }
                            }
                        }
                    }
                }
                else if (euAutoJumpState == EuClickEquipState.enum_equip_click_begin)
                {
                    return true;
                }
                return false;

            case CommonData.iSkillShield:// 使用护罩
                // Same latch rules as the add-speed case, using the shield timer and button rect.
                if (euShieldToolState == EuClickEquipState.enum_equip_click_ready)
                {
                    if (Application.platform != RuntimePlatform.Android)
                    {
                        if (player.m_objHorse.fShieldTime < 0f)
                        {
                            euShieldToolState = EuClickEquipState.enum_equip_click_begin;
                            return true;
                        }
                    }
                    else
                    {
                        Touch curTouch;
                        for (int index = 0; index < Input.touchCount; index++)
                        {
                            curTouch = Input.touches[index];
                            if (curTouch.phase == TouchPhase.Began)
                            {
                                if (IsInArea(clickbtnShield.rect, curTouch.position) && player.m_objHorse.fShieldTime < 0f)
                                {
                                    euShieldToolState = EuClickEquipState.enum_equip_click_begin;
                                    return true;
                                }
                            }
                        }
                    }
                }
                else if (euShieldToolState == EuClickEquipState.enum_equip_click_begin)
                {
                    return true;
                }
                return false;
        }
		// Signs without special handling, such as the skill button, are accepted.
		return true;
	}

    void DisablePushChapterTutorial()
    {
        // Closes the tutorial step only if the current step is the push step.
        if (!CFileData.bCompleteBaseOperationOfTutorial && CTutorialBaseOperation.instance.IsDealCurUI(EuCurActiveUI.enum_cur_active_ui_push))
        {
            CTutorialBaseOperation.instance.DisableCurUI();
        }
    }

    void DisableManualRotateChapterTutorial()
    {
        // Closes whatever tutorial step is current, without checking which one, whenever a turn
        // button is pressed before the base tutorial is complete.
        if (!CFileData.bCompleteBaseOperationOfTutorial)
        {
            CTutorialBaseOperation.instance.DisableCurUI();
        }
    }

	void PushButtonDown()
    {
        //音速口哨的弹射速度 0.5 * 2
		if ((Time.time - fLeavePush) > 1) {
			fLeavePush = Time.time;
			player.beginPush();
		}
	}
	void EasyButtonDown()
    {
        // Called once per press (S's key down, or the easy button's first touch). bTouchEasy is set on
        // every press. A press more than a second after the last accepted start begins easing and
        // stamps the time; a press within that second ends easing instead, so double-tapping cancels.
        player.bTouchEasy = true;
        //2倍缓冲时间
		if ((Time.time - fLeaveEasy) > 1) {
			fLeaveEasy = Time.time;
			player.beginEasy();
		}
        else {
			player.endEasy();
		}

    }
	/// <summary>
	/// Releasing always clears the flag and ends easing, whichever branch the press took.
	/// </summary>
	void EasyButtonUp()
    {
        player.bTouchEasy = false;
		player.endEasy();
	}
    /// <summary>
    /// Time.time when the current key or button turn hold began; SetRotateFactor receives the
    /// elapsed time since then.
    /// </summary>
    float fManualLeftTime = 0f;
    float fManualRightTime = 0f;
	void LeftButtonDown()
    {	
		player.beginLeft();
	}

    /// <summary>
    /// In tilt mode the input is the tilt reading. Within ±0.6, negative readings are doubled to a
    /// positive value and averaged with the last factor; beyond that, negative readings become
    /// 2·|f| − 0.6 and positive ones pass through unchanged. The result is stored for the next
    /// average, tripled and shaped. For example, tilt 0.3 with a last factor of 0.1 gives 0.2, then
    /// 0.6, then 1.74. In button or key mode the input is the hold time in seconds.
    /// </summary>
    void SetRotateFactor(float factor)
    {
        if (CFileData.bGravity)
        {
            if (factor < 0.6f && factor > -0.6f)
            {
                if (factor < 0f)
                {
                    factor *= -2f;
                }
                factor = (factorLast + factor) * 0.5f;
            }
            else if (factor < 0f)
            {
                factor = 2 * Mathf.Abs(factor) - 0.6f;
            }
            factorLast = factor;
            factor = Mathf.Abs(factor) * 3f;
            player.m_objHorse.m_fRotate_factor = GarvityRotateFactorFun(factor);
        }
        else
        {
            player.m_objHorse.m_fRotate_factor = ManualRotateFactorFun(factor);
        }
    }

    /// <summary>
    /// Hold time is capped at 3 s. The factor starts at 2.5, peaks at 6.5 at 2 s and settles at 5.5
    /// from 3 s on.
    /// </summary>
    float ManualRotateFactorFun(float time)
    {
        if (time > 3f)
        {
            time = 3f;
        }
        return -time * time + 2.5f + 4 * time;
    }

    /// <summary>
    /// Two parabolas joined at 1.8: input 0.6 gives 1.74; at 1.8 the lower piece gives 3.66 and the
    /// upper 3.86, so the value steps up slightly there. The upper piece peaks at 4.35 at 2.5 and
    /// falls beyond it, e.g. 3.0 gives 4.1.
    /// </summary>
    float GarvityRotateFactorFun(float time)
    {
        if (time < 1.8f)
        {
            return -time * time + 4 * time + 0.5f - 0.8f;
        }
        return -time * time + 5 * time - 1.3f - 0.6f;
    }

	void LeftButtonUp()
    {
        // Resetting the flag makes the next turn press start a new hold, so the rotate factor
        // restarts from its low end.
        bFirstLeft = true;
		player.endLeft();
	}
		
	void RightButtonDown()
    {
		player.beginRight();
	}

    void RightButtonUp()
    {
        bFirstRight = true;
		player.endRight();
	}
	
	/// <summary>
	/// Releases are ignored unless racing, so a power-up latch set before a pause stays in begin
	/// until a release arrives during a race.
	/// </summary>
	public override void commonLeaveButton(BaseButton baseObj)
    {
		if (GameLogic.m_euRaceState != EuRaceState.racing) 
        {
			return;
		}
		switch (baseObj.m_iSign)
        {
			case CommonData.iSkillPush:		//音速口哨 推
				break;
			case CommonData.iSkillEasy:		//音速口哨 拉
                EasyButtonUp();
                break;
            case CommonData.iSkillPause:	//暂停按钮
                break;
			case CommonData.iSkillRight:	//右转
				RightButtonUp ();
				break;
			case CommonData.iSkillLeft:		//左转
				LeftButtonUp ();
				break;
            case CommonData.iSkillAddSpeed:// 使用加速道具
                euAddSpeedToolState = EuClickEquipState.enum_equip_click_ready;
                break;
            case CommonData.iSkillAutoJump:
                euAutoJumpState = EuClickEquipState.enum_equip_click_ready;
                break;
            case CommonData.iSkillShield:
                euShieldToolState = EuClickEquipState.enum_equip_click_ready;
                break;
            default:
                break;
		}
	}

    // 游戏主体逻辑暂停，及其ui管理
    public void OnDealPause()
    {
        CGameScenceAudio.m_oInstance.StopSound(EuAudioType.enum_type_background_game);
        LeftButtonUp();
        RightButtonUp();
        GameLogic.m_euRaceState = EuRaceState.racePause;
        GamingScenceUIMgr.instance.InactiveGamingUI();
        GamingScenceUIMgr.instance.InactiveSmallMapUI();
        UiPause.bShowText = true;
        GamingScenceUIMgr.instance.ActivePauseUI();
    }

    /// <summary>
    /// Like a pause, but the gaming UI stays visible and the in-race shop opens on top.
    /// </summary>
    void DealStoreInGaming()
    {
        CGameScenceAudio.m_oInstance.StopSound(EuAudioType.enum_type_background_game);
        LeftButtonUp();
        RightButtonUp();
        GameLogic.m_euRaceState = EuRaceState.racePause;
        GamingScenceUIMgr.instance.ActiveStoreInGamingUI();
    }
	
	public override void commonClickButton(BaseButton baseObj)
    {
		// Every click except the turn buttons plays the button sound. Clicks are not gated by race
		// state here.
		if(baseObj.m_iSign != CommonData.iSkillLeft && baseObj.m_iSign != CommonData.iSkillRight)
        {
			m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
		}
		switch(baseObj.m_iSign)
        {
	        case CommonData.iSkillPush:		//音速口哨 推
                PushButtonDown();
                break;
            case CommonData.iSkillEasy:		//音速口哨 拉
                break;
	        case CommonData.iSkillPause://暂停按钮
                OnDealPause();
                break;
            case CommonData.iSkillRight://右转
                // A turn button click sets the rotate factor straight to 6, overriding the
                // hold-time value.
                player.m_objHorse.m_fRotate_factor = 6f;
                break;
            case CommonData.iSkillLeft://左转
                player.m_objHorse.m_fRotate_factor = 6f;
                break;
            case CommonData.iSkillAddSpeed:// 使用加速道具
                // With stock, one item is spent, the effect timer is started and entry 2 of
                // m_arrFun is added to the horse's Skill. Spending it on level index 3 before the
                // add-speed tutorial is saved also records that tutorial and closes its step. With
                // no stock the click pauses the race and opens the shop.
                if(CFileData.iToolAddSpeedCount > 0)
                {
                    CFileData.SetAddSpeedCount(-1);
					// 如果是第四个教学关卡，加速道具使用添加教学条件
					if(ChooseLevel.m_iLevelNum == 3 && !CFileData.bUseAddSpeedToolTutorial)
					{
						CFileData.SaveUseAddSpeedToolTutorial();
						CTutorialBaseOperation.instance.DisableCurUI();
					}
					player.m_objHorse.fAddSpeedTime = CommonData.iToolEffectiveTime;
					player.m_oHorseSkill.Skill += player.m_oHorseSkill.m_arrFun[2];
					ActiveAddSpeedUI();
					CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_skill);
					player.pushTimeInUseAddTool = 0;
                }
                else
                {
                    DealStoreInGaming();
                }
                break;
            case CommonData.iSkillAutoJump:
                if(CFileData.iToolAutoJumpCount > 0)
                {
                    CFileData.SetAutoJumpCount(-1);
                    // Auto-jump lasts 4 s longer than the common duration; ActiveAutoJumpUI uses
                    // the same extra time so the icon and the effect match.
                    player.m_objHorse.fAutoJumpTime = CommonData.iToolEffectiveTime + 4f;
                    ActiveAutoJumpUI();
                    CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_skill);
                }
                else
                {
                    DealStoreInGaming();
                }
                
                break;
            case CommonData.iSkillShield:
                if(CFileData.iToolShieldCount > 0)
                {
                    CFileData.SetShieldCount(-1);
                    player.m_objHorse.fShieldTime = CommonData.iToolEffectiveTime;
                    ActiveShieldUI();
                    CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_skill);
                }
                else
                {
                    DealStoreInGaming();
                }
                
                break;
            default:
                break;
		}
	}

    /// <summary>
    /// Shows the shell icon and schedules its removal after the same duration as the effect timer.
    /// </summary>
    void ActiveAddSpeedUI()
    {
        OtherGamingUI.instance.oToolAddSpeedShellUI.SetActiveRecursively(true);
        Invoke("DeactiveAddSpeedUI", CommonData.iToolEffectiveTime);
    }

    void ActiveAutoJumpUI()
    {
        OtherGamingUI.instance.oToolAutoJumpShellUI.SetActiveRecursively(true);
        Invoke("DeactiveAutoJumpUI", CommonData.iToolEffectiveTime + 4f);
    }

    void ActiveShieldUI()
    {
        OtherGamingUI.instance.oToolShieldShellUI.SetActiveRecursively(true);
        Invoke("DeactiveShieldUI", CommonData.iToolEffectiveTime);
    }

    void DeactiveAddSpeedUI()
    {
        // If the effect timer is still positive when the hide check fires (for instance after a
        // later use restarted it), the check is rescheduled for the remaining time; for example,
        // 2.5 s remaining means another check 2.5 s later. The icon is hidden only once the timer
        // is at or below zero.
        if (player.m_objHorse.fAddSpeedTime > 0)
        {
            Invoke("DeactiveAddSpeedUI", player.m_objHorse.fAddSpeedTime);
            return;
        }
        OtherGamingUI.instance.oToolAddSpeedShellUI.SetActiveRecursively(false);
    }

    void DeactiveAutoJumpUI()
    {
        // Same recheck-or-hide rule, using the auto-jump timer.
        if (player.m_objHorse.fAutoJumpTime > 0)
        {
            Invoke("DeactiveAutoJumpUI", player.m_objHorse.fAutoJumpTime);
            return;
        }
        OtherGamingUI.instance.oToolAutoJumpShellUI.SetActiveRecursively(false);
    }

    void DeactiveShieldUI()
    {
        // Same recheck-or-hide rule, using the shield timer.
        if (player.m_objHorse.fShieldTime > 0)
        {
            Invoke("DeactiveShieldUI", player.m_objHorse.fShieldTime);
            return;
        }
        OtherGamingUI.instance.oToolShieldShellUI.SetActiveRecursively(false);
    }
	
	public override void commonDragButton (BaseButton baseObj)
    {
		if(GameLogic.m_euRaceState != EuRaceState.racing)
        {
			return;
		}
	}
	
	//用于检测手机竖屏中触摸匹配相应功能(跳跃)
	public void TouchScreen()
    {
        // Off Android the mouse stands in for a swipe; on Android real touches are read.
        if (Application.platform != RuntimePlatform.Android)
        {
            HandleInPC();
        }
        else
        {
            HandleControls();
        }
	}

    public bool IsInArea(Rect rect, Vector2 vtPoint)
    {
        // Strict comparisons, so points exactly on the edge count as outside: with x from 10 to
        // 50, x = 10 fails.
        return vtPoint.x > rect.xMin && vtPoint.x < rect.xMax && vtPoint.y > rect.yMin && vtPoint.y < rect.yMax;
    }

    void HandleInPC()
    {
        // Only active during the jump tutorial step. Any mouse position over one of the operation
        // buttons (each child needs a GUITexture) is ignored, so clicking a button never counts as
        // a swipe.
        if (!CTutorialBaseOperation.instance.IsDealCurUI(EuCurActiveUI.enum_cur_active_ui_jump))
        {
            return;
        }
        foreach (Transform child in oGamingOpParent.GetComponentInChildren<Transform>())
        {
            if (IsInArea(child.guiTexture.GetScreenRect(), Input.mousePosition))
            {
                return;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            vtStartPos = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            vtEndPos = Input.mousePosition;
            // The threshold is in pixels and uses the absolute difference, so any vertical
            // movement of one pixel or more in either direction jumps; down at y 300 and up at y
            // 301 is enough.
            if (Mathf.Abs(vtEndPos.y - vtStartPos.y) > 0.2f)
            {
                player.m_objHorse.m_bJump = true;
                DisableJumpOfTutorial();
            }
        }
    }

    public void HandleControls()
    {
        // With no touches a default Touch is used, but the block below only runs when there is at
        // least one touch.
        Touch controller = Input.touchCount > 0 ? Input.touches[0] : new Touch();
        bool bInJump = false;
        // 如果有触屏事件
        if (Input.touchCount > 0)
        {
            // 判断手指按下的位置是否在上下灰色条区域内，如果在则不触发跳跃
            for (int index = 0; index < Input.touches.Length; index++)
            {
                // The loop stops at the first touch outside both slide strips, which resets the
                // state and ends the call. A swipe is only processed when every touch is inside
                // the top or bottom strip, and the last touch is the one examined.
                controller = Input.touches[index];
                bInJump = false;
                if (IsInArea(GamingScenceUIMgr.instance.oSlideTopUI.guiTexture.GetScreenRect(), controller.position) ||
                    IsInArea(GamingScenceUIMgr.instance.oSlideBottomUI.guiTexture.GetScreenRect(), controller.position))
                {
                    bInJump = true;
                }
                // 只要有一个手指没在灰色区域内，则可以跳跃
                if (!bInJump)
                {
                    break;
                }
            }
            // 如果按下位置在灰色区域中，则不触发跳跃
            if (!bInJump)
            {
                m_EuCurJumpState = EuJump.enum_default;
                return;
            }
            // 如果触屏开始
            if (controller.phase == TouchPhase.Began)
            {
                // 如果当前跳跃处于默认状态
                if (m_EuCurJumpState == EuJump.enum_default)
                {
                    // 赋值开始按下的位置
                    vtStartPos = controller.position;
                    // 更改跳跃状态为准备开始
                    m_EuCurJumpState = EuJump.enum_ready;
                }
            }
            // 如果触屏结束或者手指移动
            else if (controller.phase == TouchPhase.Ended || controller.phase == TouchPhase.Moved)
            {
                // 如果跳跃状态为准备开始
                if (m_EuCurJumpState == EuJump.enum_ready)
                {
                    // 赋值当前结束跳跃的位置
                    vtEndPos = controller.position;
                    // 得到当前跳跃的方向状态
                    EuOperateDir curJumpState = GetTouchDir();
                    // 如果方向状态不为none
                    if (curJumpState != EuOperateDir.enum_none)
                    {
                        // 处理方向状态
                        this.HandleDir(curJumpState);
                    }
                }
            }
        }
    }

    // 处理方向状态
    public void HandleDir(EuOperateDir dir)
    {
        // 如果是none默认
        if (dir == EuOperateDir.enum_none)
        {
            // 不进行操作
            return;
        }
        // 玩家当前马可以进行跳跃操作
        if (dir == EuOperateDir.enum_jump)
        {
            // Every accepted swipe also closes the current tutorial step.
            player.m_objHorse.m_bJump = true;
            DisableJumpOfTutorial();
        }
    }
    
    void DisableJumpOfTutorial()
    {
        CTutorialBaseOperation.instance.DisableCurUI();
    }
	
	//用于跳跃操作的方向判断，如是不达到要求。失败
	public EuOperateDir GetTouchDir()
    {
		// Both points are projected to depth 2 from the main camera, so the threshold is in world
		// units, not pixels, and does not depend on screen resolution. Only an upward rise above
		// fMinVertiDis counts; downward or short swipes return none.
		Vector3 vtCurMousePos = Camera.main.ScreenToWorldPoint(new Vector3(vtEndPos.x, vtEndPos.y, 2));
		Vector3 vtLastMousePos = Camera.main.ScreenToWorldPoint(new Vector3(vtStartPos.x, vtStartPos.y, 2));
		
		EuOperateDir ret = EuOperateDir.enum_none;
		float fDisVerti = vtCurMousePos.y - vtLastMousePos.y;

		if(fDisVerti > fMinVertiDis)
        {
			ret = EuOperateDir.enum_jump;
		}
	
		return ret;
	}
	
	public void ActiveSkillUI(ENUM_SKILL skill)
    {
		// Only magnet and speed pickups change anything here; the other skill types are accepted
		// and ignored.
		switch(skill)
        {
			case ENUM_SKILL.enum_AutoJump:
				break;
			case ENUM_SKILL.enum_Coin:
				break;
			case ENUM_SKILL.enum_Magnet:
				ActiveMagnetIconUI();
				break;
			case ENUM_SKILL.enum_Shield:
				break;
			case ENUM_SKILL.enum_Speed:
				// Unlike the shop item, no stock is spent. If the horse is mid-jump, the speed
				// skill is added one second later; otherwise it is added at once. Either way the
				// timer, icon and pushTimeInUseAddTool reset take effect immediately.
				player.m_objHorse.fAddSpeedTime = CommonData.iToolEffectiveTime;
                if (player.m_objHorse.m_bJump)
                {
                    Invoke("AddSpeedSkill", 1f);
                }
                else
                {
                    AddSpeedSkill();
                }
				ActiveAddSpeedUI();
                player.pushTimeInUseAddTool = 0f;
				break;
			case ENUM_SKILL.enum_Stamina:
				break;
			default:
				break;
		}
	}

    void AddSpeedSkill()
    {
        player.m_oHorseSkill.Skill += player.m_oHorseSkill.m_arrFun[2];
    }

    void ActiveMagnetIconUI()
    {
        // The 12 s timer is set only when OtherGamingUI exists; Update counts it down and hides
        // the icon once it drops below zero.
        if (OtherGamingUI.instance != null)
        {
            CPlayer.fMagnetTime = CommonData.MAGNET_TIME;
            OtherGamingUI.instance.oMagnetIconUI.active = true;
        }
    }

    void DeactiveMagnetIconUI()
    {
        if (OtherGamingUI.instance != null)
        {
            OtherGamingUI.instance.oMagnetIconUI.active = false;
        }
    }
}
