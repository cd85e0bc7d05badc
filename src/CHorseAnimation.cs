/*
 * Drives a race horse's animation, hoof sounds, dust smoke and jump shadow each frame, using the
 * race state and the shared CHorse data. Start decides whether the horse belongs to the player or
 * an AI by its parent's name. It also builds the state-to-handler table and removes smoke and
 * shadow on lower phone configurations. While racing, Update has CheckCurState pick a state from
 * the horse's jump, collide and speed values, runs the handler that state selects, then scales
 * smoke with speed. Handlers write back into CHorse, and for the player's horse the collision
 * callbacks and jump handler together score each jump.
 */
using UnityEngine;

public class CHorseAnimation : MonoBehaviour {
    private CPlayer player;
    public AiHorse aiHorse;

    private delegate void DelegatePlayCurAnimation();
    /// <summary>
    /// Handlers are indexed in the same order as arrAnimationName. CheckCurState casts the state
    /// enum to int for both arrays, so the enum's first seven values must keep that order.
    /// </summary>
    private DelegatePlayCurAnimation[] arrStateDealFun;
    /// <summary>
    /// Assigned in CheckCurState whenever the state changes, and called by Update right after it.
    /// The first racing frame relies on m_euLastHorseState starting at enum_state_default to force
    /// an assignment.
    /// </summary>
    private DelegatePlayCurAnimation DealCurState;
    private CHorse m_oHorse;
    private int curStateIndex;

    //---------------------------
    //for race horse
    private static string[] arrAnimationName = {"stayAnim","walkAnim","joggingAnim","runAnim","jumpAnim",
            "leftCollideAnim","rightCollideAnim"};
    private EuHorseAnimationState m_euHorseState = EuHorseAnimationState.enum_state_default;
    /// <summary>
    /// Reset to enum_state_default whenever the horse is outside racing or hidden, so the next
    /// CheckCurState treats its state as new and cross-fades into it again.
    /// </summary>
    private EuHorseAnimationState m_euLastHorseState = EuHorseAnimationState.enum_state_default;

    private string strJumpAnim = arrAnimationName[4];
    private string strRunAnim = arrAnimationName[3];
    //stay停止动态动画速度(共六种)
    private float[] arrStaySpeed = new float[]{ 0.2f,0.25f,0.3f,0.35f,0.4f,0.45f };
    //动态动画速度根据速度进行分级（七个级别）
    private float[] walkAnimationSpeedWithHorseSpeed = new float[]{0.9f,1.0f,1.1f,1.2f,1.3f,1.4f,1.5f};
    //---------------------------
    private bool IsPlayJumpAnimation;			//是否正在播放跳跃的动画
    private bool bJumpEnd;

    //是否是player的马
    private bool bPlayer = true;

    private EuHorseSound lastPlaySound = EuHorseSound.enum_horse_default;

    /// <summary>
    /// Records which clip family the entry actions last ran for. Jogging and run share
    /// enum_animation_run, so moving between them does not re-run ActiveParticle.
    /// </summary>
    private EuCurPlayAnimation euCurPlayAnim = EuCurPlayAnimation.enum_animation_default;

    public Transform tsSmoke;
    private Transform tsMyself;
    private string strParentAnimationName;//父对象动画
    /// <summary>
    /// Mirrors whether the smoke renderer is on, so ForbidParticle and ActiveParticle only act on a
    /// change. It starts true, so the ForbidParticle call in Start turns the smoke off.
    /// </summary>
    private bool bActiveOfParticle = true;		//粒子效果是否起作用

    //---------------------------------
    public Transform tsShadow;
    private Vector3 vtShadowOri;
    private Vector3 vtShadowHalf;
    public float percent = 0.7f;
    private Color clShadowTsparent;
    private float fAlpha;
    private float fAlphaOri;
    private float fAlphaHalf;
    /// <summary>
    /// Lerp factor per second for the shadow scale; at 60 fps it closes about 5% (3/60) of the
    /// remaining gap each frame.
    /// </summary>
    private float dampShadow = 3;
    //--------------------------------

    void Start () {
        // Maps an AI entity id to the suffix of its parent's intro clip, e.g. id 0 gives
        // "FirstFrameMoveOfAi3"; ids must be 0 to 5.
        int[] arrParentAnimation = new int[]{3,4,2,5,1,6};
        //判断是否是玩家坐着的马
        if(transform.parent.name.Equals("PlayerHorseParent")){
            player = CPlayer.m_oInstance;
            m_oHorse = player.m_objHorse;
            strParentAnimationName = "FirstFrameMoveOfPlayer";
            bPlayer = true;
            
        }else{
            m_oHorse = aiHorse.m_objHorse;
            strParentAnimationName = "FirstFrameMoveOfAi"+arrParentAnimation[m_oHorse.m_oHorseEntity.m_iId];
            bPlayer = false;
        }

        InitData();

        InitJumpData();

        // Smoke stays hidden until DealJoggingState or DealRunState calls ActiveParticle.
        ForbidParticle();

        tsMyself = transform;

        SetInitHorseWalkSpeed();
        
        //根据手机等级配置决定
        if (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone)
        {
            // References are nulled after Destroy so every later smoke and shadow null check skips
            // them. Small phones lose both, medium phones only the smoke. InitJumpData has already
            // run, so the shadow values are recorded either way.
            Destroy(tsSmoke.gameObject);
            tsSmoke = null;
            Destroy(tsShadow.gameObject);
            tsShadow = null;
        }
        else if(CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_medium){
            Destroy(tsSmoke.gameObject);
            tsSmoke = null;
        }
    }

    void InitData()
    {
        arrStateDealFun = new DelegatePlayCurAnimation[arrAnimationName.Length];
        arrStateDealFun[0] = new DelegatePlayCurAnimation(DealStayState);
        arrStateDealFun[1] = new DelegatePlayCurAnimation(DealWalkState);
        arrStateDealFun[2] = new DelegatePlayCurAnimation(DealJoggingState);
        arrStateDealFun[3] = new DelegatePlayCurAnimation(DealRunState);
        arrStateDealFun[4] = new DelegatePlayCurAnimation(DealJumpState);
        arrStateDealFun[5] = new DelegatePlayCurAnimation(DealLeftCollideState);
        arrStateDealFun[6] = new DelegatePlayCurAnimation(DealRightCollideState);
    }

    void InitJumpData()
    {
        if(tsShadow==null){
            return;
        }
        vtShadowOri = new Vector3(tsShadow.localScale.x,tsShadow.localScale.y,tsShadow.localScale.z);
        vtShadowHalf = new Vector3(vtShadowOri.x*0.5f,vtShadowOri.y,vtShadowOri.z*0.5f);//原来的一半
        clShadowTsparent = tsShadow.renderer.material.color;
        fAlphaOri = clShadowTsparent.a;//原来的透明度
        fAlphaHalf = fAlphaOri * 0.5f;//透明度减小一半
    }

    void SetInitHorseWalkSpeed()//为了让几个马站起来不一致
    {
        // Rank counts two units of start-position distance beyond 93.2 on z: z = -99.2 gives 6 / 2
        // = 3 and a walk speed of 1.2. The result must land within the seven entries.
        int rank = (int)(Mathf.Abs(transform.position.z) - 93.2f);
        rank /= 2;

        animation[arrAnimationName[1]].speed = walkAnimationSpeedWithHorseSpeed[rank];
        // Random.Range with ints excludes 6, so stay speed falls between 0.7 and 0.95;
        // SetCurAnimSpeed resets stayAnim to 0.3 once racing.
        animation[arrAnimationName[0]].speed = arrStaySpeed[Random.Range(0,6)] + 0.5f;
    }
    
    void Update () {
        //马走动状态
        if(GameLogic.m_euRaceState == EuRaceState.raceWaitStartRace||GameLogic.m_euRaceState == EuRaceState.raceWaitControlTypeSelect){
            // Before the start, any clip other than walk or stay is replaced by walk.
            if(euCurPlayAnim!=EuCurPlayAnimation.enum_animation_walk && euCurPlayAnim!=EuCurPlayAnimation.enum_animation_stay){
                animation.CrossFade(arrAnimationName[1]);
                euCurPlayAnim = EuCurPlayAnimation.enum_animation_walk;
            }

            // Once the parent's intro clip has finished, the horse switches once to an idle. It
            // picks stayAnim or the "stay" clip at speed 1.5, with even odds.
            if(euCurPlayAnim!=EuCurPlayAnimation.enum_animation_stay && tsMyself.parent!=null && !tsMyself.parent.animation.IsPlaying(strParentAnimationName))
            {
                if(Random.Range(0,2)%2==0)
                {
                    animation.CrossFade(arrAnimationName[0]);
                }else{
                    animation["stay"].speed = 1.5f;
                    animation.CrossFade("stay");
                }
                euCurPlayAnim = EuCurPlayAnimation.enum_animation_stay;
            }
            m_euLastHorseState = EuHorseAnimationState.enum_state_default;
        }else if(GameLogic.m_euRaceState == EuRaceState.racePause){
            animation.Stop();
            if(bPlayer==true){
                // Only the player's horse plays sounds (see PlayHorseSound), so only its source
                // needs stopping.
                audio.Stop();
            }
            // Clearing the last sound lets PlayHorseSound restart the clip on resume instead of
            // skipping it as a repeat.
            lastPlaySound = EuHorseSound.enum_horse_default;

            euCurPlayAnim = EuCurPlayAnimation.enum_animation_default;
            if(tsSmoke!=null)
                tsSmoke.particleSystem.emissionRate = 0;

            m_euLastHorseState = EuHorseAnimationState.enum_state_default;
        }else{
            
            // The parent carries only the intro movement. On the first racing frame the horse is
            // detached and kept at the parent's world position.
            if(tsMyself.parent!=null){
                Vector3 vtParentPos= tsMyself.parent.transform.position;
                tsMyself.parent=null;
                tsMyself.position =vtParentPos;
            }
            
            //如果不是*玩家的马*且AI马明确不可见的时候，不播放马的动画
            if(!bPlayer && !aiHorse.m_bVisible){
                animation.Stop();
                euCurPlayAnim = EuCurPlayAnimation.enum_animation_default;
                if(tsSmoke!=null)
                    tsSmoke.particleSystem.emissionRate = 0;

                m_euLastHorseState = EuHorseAnimationState.enum_state_default;

            }else{
                // Sound follows the state chosen on the previous frame, since CheckCurState runs
                // after it.
                PlayAudio();

                CheckCurState();
                DealCurState();
                // Speed is truncated to int before the smoke bands are applied.
                AdjustParticle((int)m_oHorse.m_fCurSpeed);
            }
        }
    }

    void PlayAudio()//音频播放
    {
        if(!CFileData.bSound)
        {
            return;
        }
        switch (m_euHorseState)
        {
            case EuHorseAnimationState.enum_state_walk:
                PlayHorseSound(EuHorseSound.enum_horse_walk);
                break;
            case EuHorseAnimationState.enum_state_jogging:
                PlayHorseSound(EuHorseSound.enum_horse_jogging);
                break;
            case EuHorseAnimationState.enum_state_run:
                PlayHorseSound(EuHorseSound.enum_horse_run);
                break;
            case EuHorseAnimationState.enum_state_jump:
                PlayHorseSound(EuHorseSound.enum_horse_jump);
                break;
            // Stay and both collide states fall back to the run sound.
            default:
                PlayHorseSound(EuHorseSound.enum_horse_run);
                break;
        }
    }
    
    void CheckCurState()//选择动画的播放状态是第一步
    {
        // Priority is jump, then left collide, then right collide, then speed bands: e.g. 7.3 is
        // jogging, 12 is run.
        if (m_oHorse.m_bJump)
        {
            m_euHorseState = EuHorseAnimationState.enum_state_jump;
        }
        else if (m_oHorse.m_bLeftCollide)
        {
            m_euHorseState = EuHorseAnimationState.enum_state_left_collide;
        }
        else if (m_oHorse.m_bRightCollide)
        {
            m_euHorseState = EuHorseAnimationState.enum_state_right_collide;
        }
        else if (m_oHorse.m_fCurSpeed < 0.1f)//设置停止条件精度
        {
            // Speeds below 0.1 are snapped to zero on the shared horse, not only for the
            // animation.
            m_oHorse.m_fCurSpeed = 0;
            m_euHorseState = EuHorseAnimationState.enum_state_stay;
        }
        else if (m_oHorse.m_fCurSpeed >= 0.1f && m_oHorse.m_fCurSpeed < 5f)
        {
            m_euHorseState = EuHorseAnimationState.enum_state_walk;
        }
        else if (m_oHorse.m_fCurSpeed >= 5 && m_oHorse.m_fCurSpeed < 10f)
        {
            m_euHorseState = EuHorseAnimationState.enum_state_jogging;
        }
        else
        {
            m_euHorseState = EuHorseAnimationState.enum_state_run;
        }

        // Speed is truncated, so walk (0.1 to under 5) always yields index 0 to 4.
        SetCurAnimSpeed(m_euHorseState, (int)m_oHorse.m_fCurSpeed);

        if (m_euLastHorseState != m_euHorseState)
        {
            curStateIndex = (int)m_euHorseState;
            DealCurState = arrStateDealFun[curStateIndex];
            m_euLastHorseState = m_euHorseState;
            animation.CrossFade(arrAnimationName[curStateIndex],0.25f);
            // This compares the state just stored, so entering jump sets iJumpCount to 1.
            // DelayCalculateJump scores that as a perfect jump unless a collision raises it.
            if (m_euLastHorseState == EuHorseAnimationState.enum_state_jump)
            {
                m_oHorse.iJumpCount = 1;
            }
        }
    }
    
    void SetCurAnimSpeed(EuHorseAnimationState horseState, int speed)//设置当前动画播放速度
    {
        int index = (int)horseState;
        float fSpeed = 0;
        //跳动态跳静态--(共五种)
        float[] arrJumpSpeed = new float[]{0.17f,0.165f,0.6f,0.55f,0.50f};
        //动态动画速度根据速度进行分级
        float[] arrRunSpeedWithHorseSpeed = new float[]{
            1.0f,1.05f,1.10f,1.15f,1.20f,1.25f,
            1.30f,1.35f,1.40f,1.45f,1.50f,1.55f,
            1.60f,1.65f,1.70f,1.75f,1.80f,1.85f,
            1.90f,1.95f,2.00f };
        
        switch (horseState)
        {
            case EuHorseAnimationState.enum_state_stay:
                // Stay always plays at 0.3 during racing.
                fSpeed = arrStaySpeed[2];
                break;
            case EuHorseAnimationState.enum_state_walk:
                fSpeed = walkAnimationSpeedWithHorseSpeed[speed];
                break;
            case EuHorseAnimationState.enum_state_jogging:
                // Jogging adds 0.12 per unit above 5: speed 7 gives 1.2 + 2 × 0.12 = 1.44.
                fSpeed = (1.2f) + (speed - 5)*0.12f;
                break;
            case EuHorseAnimationState.enum_state_run:
                // Run adds 0.02 per unit above 10 and caps at 1.7: speed 15 gives 1.35, and from
                // speed 33 (1.71) on it is held at 1.7.
                fSpeed = (1.25f) + (speed - 10) * 0.02f;
                fSpeed = fSpeed > 1.7f ? 1.7f : fSpeed;
                break;
            case EuHorseAnimationState.enum_state_jump:
                fSpeed = 0.9f;
                break;
            case EuHorseAnimationState.enum_state_left_collide:
            case EuHorseAnimationState.enum_state_right_collide:
                fSpeed = (1.25f) + (speed - 10) * 0.02f;
                fSpeed = fSpeed > 1.7f ? 1.7f : fSpeed;
                // Collide states set runAnim's speed, not the collide clip's, and return before
                // the shared assignment below.
                animation[strRunAnim].speed = fSpeed;
                return;
        }
        animation[arrAnimationName[index]].speed = fSpeed;
    }
    
    void OnCollisionEnter(Collision other)
    {
        //判断是否是player的马与碰撞不可跳的物体碰撞了
        if (bPlayer == true && other.gameObject.layer == 13)
        {
            if (!animation.IsPlaying(strJumpAnim))
                return;
            
            // Set before the window test, so any such collision during the jump clip marks the
            // jump for scoring in DelayCalculateJump.
            m_oHorse.bJumpBar = true;
            // A hit between 26% and 35% of the jump clip raises the count from 1 to 2, which
            // DelayCalculateJump treats as the better jump.
            if (animation[strJumpAnim].normalizedTime > 0.26f && animation[strJumpAnim].normalizedTime < 0.35f&& m_oHorse.bJumpBar)
            {
                m_oHorse.iJumpCount++;
            }
            //判断是否是教程中的跳
            if (CPlayer.bTuritoalJump)
            {
                // A tutorial jump is forced to count 2, and the tutorial flag is consumed.
                m_oHorse.iJumpCount = 2;
                CPlayer.bTuritoalJump = false;
            }
        }
    }

    void OnCollisionExit(Collision other)
    {
        //判断是否是player的马与碰撞不可跳的物体碰撞了
        if (bPlayer == true && other.gameObject.layer == 13)
        {
            if (!animation.IsPlaying(strJumpAnim))
                return;

            // Leaving the object while the jump clip plays also marks the jump for scoring.
            m_oHorse.bJumpBar = true;
        }
    }

    void DealStayState()
    {
        if(euCurPlayAnim!=EuCurPlayAnimation.enum_animation_stay)
        {
            // Entry actions run once per change of clip family: stay hides the smoke and marks
            // CHorse as stopped.
            ForbidParticle();
            euCurPlayAnim = EuCurPlayAnimation.enum_animation_stay;
            m_oHorse.m_euState = EuHorseState.enum_stop;
        }
    }

    void DealWalkState() 
    {
        if(euCurPlayAnim!=EuCurPlayAnimation.enum_animation_walk){
            if(tsSmoke!=null){
                // Walk silences the smoke through its emission rate but leaves its renderer as it
                // was.
                tsSmoke.particleSystem.emissionRate  = 0;
            }
            euCurPlayAnim = EuCurPlayAnimation.enum_animation_walk;
        }
    }

    void DealJoggingState()
    {
        if (euCurPlayAnim != EuCurPlayAnimation.enum_animation_run)
        {
            ActiveParticle();
            euCurPlayAnim = EuCurPlayAnimation.enum_animation_run;
        }
        // Unlike the entry actions, enum_run is written every frame.
        m_oHorse.m_euState = EuHorseState.enum_run;
    }

    void DealRunState()
    {
        if (euCurPlayAnim != EuCurPlayAnimation.enum_animation_run)
        {
            ActiveParticle();
            euCurPlayAnim = EuCurPlayAnimation.enum_animation_run;
        }
        m_oHorse.m_euState = EuHorseState.enum_run;
    }

    void DealJumpState()
    {
        // On the first jump frame, speed is forced to 12 on both horse and entity. For the player
        // only, ReSetPlayJumpAnimaFlag is scheduled a second later; AI horses clear the flag only
        // when the clip ends.
        if (IsPlayJumpAnimation == false)
        {
            SetBeforeJumpSpeedOfHorse();
            IsPlayJumpAnimation = true;

            if(player!=null)
                Invoke("ReSetPlayJumpAnimaFlag", 1);

            // Lets the cross-fade back to run below happen once per jump.
            bJumpEnd = true;
        }
        m_oHorse.m_euState = EuHorseState.enum_Jump;
        ShowJumpEffect();
        // Once the jump clip stops playing, the jump is over. The CHorse flag clears, the shadow
        // snaps back to its recorded scale and alpha, and the player's horse gets a one-second
        // emergency speed flag and has its jump scored.
        if (!animation.IsPlaying(strJumpAnim))
        {
            m_oHorse.m_bJump = false;
            IsPlayJumpAnimation = false;
            
            if(tsShadow!=null){
                tsShadow.localScale = vtShadowOri;
                clShadowTsparent.a = fAlphaOri;
                tsShadow.renderer.material.color = clShadowTsparent;
            }

            if (bPlayer == true)
            {
                player.bEmergencyJumpAddSpeed = true;
                Invoke("DeactiveEmergencyAddSpeedFlag", 1f);
                DelayCalculateJump();
            }
        }
        //如果位置超过60%，那么马的动作开始从跳的动作回归到跑的动作
        if (animation[strJumpAnim].normalizedTime > 0.6f && bJumpEnd)
        {
            // Same run-speed formula as SetCurAnimSpeed, set before the cross-fade so run resumes
            // at the pace for the current speed.
            float fSpeed = (1.25f) + ((int)m_oHorse.m_fCurSpeed - 10) * 0.02f;
            fSpeed = fSpeed > 1.7f ? 1.7f : fSpeed;
            animation[strRunAnim].speed = fSpeed;
            animation.CrossFade(strRunAnim);
            bJumpEnd = false;
        }
        
    }

    void DelayCalculateJump()
    {
        // Only jumps marked by a collision are scored. Count 1 or 2 adds a success, any other
        // count adds none, and the count is reset to 0 either way.
        if (m_oHorse.bJumpBar)
        {
            m_oHorse.bJumpBar = false;
            if (m_oHorse.iJumpCount == 1)//完美跳
            {
                m_oHorse.m_iJumpTimesSuccess+=1;
                SetAfterJumpSpeedOfHorse();
            }
            else if (m_oHorse.iJumpCount == 2)//超级完美跳
            {
                if(bPlayer)
                    CPlayer.bPlayExcellectAnimation = true;
                m_oHorse.m_iJumpTimesSuccess+=1;
                SetAfterJumpSpeedOfHorse();
            }
            m_oHorse.iJumpCount = 0;
        }
    }

    void DeactiveEmergencyAddSpeedFlag()
    {
        player.bEmergencyJumpAddSpeed = false;
    }

    void ReSetPlayJumpAnimaFlag()
    {
        // Re-enables touch jumping and lets DealJumpState treat the next jump frame as a new jump.
        if(player!=null){
            player.bTouchJump = true;
            IsPlayJumpAnimation = false;
        }
    }


    void ShowJumpEffect()
    {
        //判断是否 打开阴影
        if(tsShadow == null){
            return;
        }
        // Progress through the jump clip: the first half shrinks the shadow toward half width and
        // alpha, the second half grows it back.
        float fTimeRate = (animation[strJumpAnim].time/animation[strJumpAnim].length);
        if(fTimeRate<0.5f){
            //变为一半
            tsShadow.localScale = Vector3.Lerp(tsShadow.localScale,vtShadowHalf,dampShadow*Time.deltaTime);
            // Alpha lerps by deltaTime alone, so it moves about a third as fast as the scale.
            fAlpha = Mathf.Lerp(tsShadow.renderer.material.color.a,fAlphaHalf,Time.deltaTime);
            clShadowTsparent.a = fAlpha;
            tsShadow.renderer.material.color = clShadowTsparent;
        }else{
            tsShadow.localScale = Vector3.Lerp(tsShadow.localScale,vtShadowOri,dampShadow*Time.deltaTime);
            fAlpha = Mathf.Lerp(tsShadow.renderer.material.color.a,fAlphaOri,Time.deltaTime);
            clShadowTsparent.a = fAlpha;
            tsShadow.renderer.material.color = clShadowTsparent;
        }
    }

    void DealLeftCollideState()
    {
        if (!animation.IsPlaying(arrAnimationName[5]))
        {
            // Clearing the flag once the collide clip ends lets CheckCurState fall back to the
            // speed-based states on the next frame.
            m_oHorse.m_bLeftCollide = false;
        }
    }

    void DealRightCollideState()
    {
        if (!animation.IsPlaying(arrAnimationName[6]))
        {
            m_oHorse.m_bRightCollide = false;
        }
    }

    void SetBeforeJumpSpeedOfHorse()
    {
        // 12 is in the run band (10 and above) that CheckCurState uses.
        m_oHorse.m_oHorseEntity.m_fCurSpeed = 12;
        m_oHorse.m_fCurSpeed = 12;
    }

    void SetAfterJumpSpeedOfHorse()
    {
    }

    void PlayHorseSound(EuHorseSound horseSound)
    {
        // AI horses stay silent, and the clip last requested is not restarted on a repeat call.
        if (!bPlayer)
            return;

        if(!CFileData.bSound)
            return;

        if (lastPlaySound == horseSound)
            return;
        lastPlaySound = horseSound;

        // The source is stopped before the switch, so the easy and unmatched cases leave this
        // horse's source silent.
        gameObject.audio.Stop();
        // Jump and default use pitch 1.5 at full volume; the looping gaits use normal pitch at
        // half volume.
        if (horseSound == EuHorseSound.enum_horse_jump || horseSound == EuHorseSound.enum_horse_default)
        {
            gameObject.audio.pitch = 1.5f;
            gameObject.audio.volume = 1;
        }
        else
        {
            gameObject.audio.pitch = 1;
            gameObject.audio.volume = 0.5f;
        }

        switch (horseSound)
        {
            case EuHorseSound.enum_horse_walk:
                gameObject.audio.clip = CRacingHorseAudioClip.apHorseWalk;
                gameObject.audio.loop = true;
                break;
            case EuHorseSound.enum_horse_run:
                gameObject.audio.clip = CRacingHorseAudioClip.apHorseRun;
                gameObject.audio.loop = true;
                break;
            case EuHorseSound.enum_horse_jump:
                gameObject.audio.clip = CRacingHorseAudioClip.apHorseJump;
                gameObject.audio.loop = false;
                break;
            case EuHorseSound.enum_horse_easy:
                // The easy sound goes through the scene's audio object instead of this horse's
                // source.
                CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_easy);
                return;
            case EuHorseSound.enum_horse_jogging:
                gameObject.audio.clip = CRacingHorseAudioClip.apHorseJogging;
                gameObject.audio.loop = true;
                break;
            default:
                return;
        }
        gameObject.audio.Play();
    }

    //DeactiveParticle---active
    void ForbidParticle()
    {
        if (bActiveOfParticle)
        {
            // The flag changes even without smoke, so the guard stays consistent.
            if(tsSmoke!=null)
            tsSmoke.particleSystem.renderer.enabled = false;
            bActiveOfParticle = false;
        }
    }

    void ActiveParticle()
    {
        if (!bActiveOfParticle)
        {
            if(tsSmoke!=null)
            tsSmoke.particleSystem.renderer.enabled = true;
            bActiveOfParticle = true;
        }
    }

    void AdjustParticle(int speed)
    {
        if(tsSmoke==null)
        {
            return;
        }

        // Below 5 the rate is left as set elsewhere; walk sets it to 0. Jogging uses speed minus
        // 6, e.g. 7 gives 1 and 9 gives 3.
        if (speed < 5)
        {
            return;
        }
        else if (speed < 10)
        {
            tsSmoke.particleSystem.emissionRate = speed - 6;
        }
        else
        {
            // Run speed is clamped at 21, so the rate tops out at 18; speed 15 gives 12.
            if (speed > 21)
            {
                speed = 21;
            }
            tsSmoke.particleSystem.emissionRate = speed-3;
        }
    }
}
