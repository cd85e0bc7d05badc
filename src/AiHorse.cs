/*
 * Drives one computer-controlled horse each frame. Init ties it to a CHorse, a skill helper and a
 * site-specific CMatchModel, and it must run before Start and Update, which use all three. The
 * static InitActor must also run first, because Update indexes arrActor by horse id. While the
 * race runs, Update raises stamina and speed, then pulls the chosen horses' top speed toward the
 * human player's distance. After that the match model and the skill helper act, while timed
 * callbacks track position and run data and collisions are forwarded to the CHorse.
 */
using UnityEngine;

/// <summary>
/// 机器人马匹控制
/// </summary>
/// 
public class AiHorse : MonoBehaviour {

    /// <summary>
    /// Lead thresholds in run-length units: a lead above 25 and below 50 is one step in Update, and
    /// 50 or more is two; the trailing checks repeat these numbers as literals.
    /// </summary>
    private const int RANGE_ONE = 25;
    private const int RANGE_TWO = 50;


    public CHorseSkill m_oHorseSkill;

    public CHorse m_objHorse;


    protected CMatchFactory m_oMatchFactory;
    protected CMatchModel m_oMatchModel;

    public static bool[] arrActor;

    public bool m_bVisible = true;

    /// <summary>
    /// The steps are fixed at Init from the starting top speed because Update overwrites
    /// m_fMaxSpeed every frame. Taking them from the live value would compound, e.g. 10 becoming 8
    /// and then 6.4. A start of 10 gives steps of 12, 8, 14 and 6.
    /// </summary>
    private float speedBuffStepPlusOne;
    private float speedBuffStepMinusOne;
    private float speedBuffStepPlusTwo;
    private float speedBuffStepMinusTwo;
    private float speedBuffOri;

    public void Init(CHorse oHorse)
    {
        m_objHorse = oHorse;
        m_oHorseSkill = new CHorseSkill(m_objHorse);

        //赛事模式构造
        m_oMatchFactory = new CMatchFactory(GameLogic.m_euMatchSite, m_objHorse, this.transform);
        m_oMatchModel = m_oMatchFactory.GetAiStrategyInstance();

        speedBuffOri = m_objHorse.m_oHorseEntity.m_fMaxSpeed;
        speedBuffStepPlusOne = m_objHorse.m_oHorseEntity.m_fMaxSpeed * 1.2f;
        speedBuffStepMinusOne = m_objHorse.m_oHorseEntity.m_fMaxSpeed * 0.8f;
        speedBuffStepPlusTwo = m_objHorse.m_oHorseEntity.m_fMaxSpeed * 1.4f;
        speedBuffStepMinusTwo = m_objHorse.m_oHorseEntity.m_fMaxSpeed * 0.6f;
    }


    public static void InitActor()
    {
        arrActor = new bool[7];
        for (int i = 0; i < 6; i++)
        {
            arrActor[i] = false;
        }

        int random;
        int uOld = -1;
        int actorCount = 2;
        if (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone)
            actorCount = 1;

        for (int i = 0; i < actorCount; i++)
        {
            // Random.Range with ints excludes the upper bound, so picks fall in 0 to 5. A repeat
            // of the previous pick moves to the next slot, wrapping 5 to 0, so two picks always
            // differ.
            random = Random.Range(0, 6);
            if (random == uOld)
                random = (random + 1) % 6;
            uOld = random;
            bool tempBool = arrActor[random];
            arrActor[random] = true;
            arrActor[5] = tempBool;
        }
    }


    /// <summary>
    /// InvokeRepeating looks methods up by name string, so renaming CheckHorsePos or CalculateData
    /// silently stops these calls; both begin after 3 seconds.
    /// </summary>
    void Start()
    {
        //3秒后每秒检测马匹是否在场内
        InvokeRepeating("CheckHorsePos", 3.0f, 1f);

        InvokeRepeating("CalculateData", 3.0f, 0.01f);
    }

    /// <summary>
    /// 检查马匹是否在场内
    /// </summary>
    private void CheckHorsePos()
    {
        m_objHorse.AutoCheckPos(this.transform);
    }

    private void CalculateData()
    {
        if (m_objHorse.m_euRaceState == EuRaceState.racing && GameLogic.m_euRaceState == EuRaceState.racing)
        {
            m_objHorse.CalculateGameTime();
            m_objHorse.GetHorseRunLength(this.transform.position);
            m_objHorse.AutoIncreaseSpeed();
        }
        else if (GameLogic.m_euRaceState == EuRaceState.racePause)
        {
            m_objHorse.SetPauseGameTime();
        }
    }


    void Update()
    {
        if (GameLogic.m_euRaceState == EuRaceState.raceWaitting ||
            GameLogic.m_euRaceState == EuRaceState.raceWaitControlTypeSelect ||
            GameLogic.m_euRaceState == EuRaceState.racePause)
        	return;


        //天赋技能收集体力值
        m_objHorse.fAddSpeedTime -= Time.deltaTime;
        // The timer counts down by frame time. Once it is negative and the horse is not jumping,
        // stamina and speed rise on every frame, since this method never resets it.
        if (m_objHorse.fAddSpeedTime < 0 && m_objHorse.m_bJump == false)
        {
            m_objHorse.AutoRiseStamina();
            m_objHorse.AutoRiseSpeed();
        }

        if (arrActor[m_objHorse.m_oHorseEntity.m_iId] == true)
        {
            int leadOverPlayer;

            // Positive means this horse is ahead of the player. A lead of 30 selects 0.8 times the
            // starting top speed and -60 selects 1.4 times. Exactly 25 or -25 falls through to the
            // original value.
            leadOverPlayer = m_objHorse.m_fTotalRunLength - CPlayer.m_oInstance.m_objHorse.m_fTotalRunLength;
            if (leadOverPlayer > RANGE_ONE && leadOverPlayer < RANGE_TWO)
            {
                m_objHorse.m_oHorseEntity.m_fMaxSpeed = speedBuffStepMinusOne;
            }
            else if(leadOverPlayer > -50 && leadOverPlayer < -25)
            {
                m_objHorse.m_oHorseEntity.m_fMaxSpeed = speedBuffStepPlusOne;
            }
            else if (leadOverPlayer >= RANGE_TWO)
            {
                m_objHorse.m_oHorseEntity.m_fMaxSpeed = speedBuffStepMinusTwo;
            }
            else if (leadOverPlayer <= -50)
            {
                m_objHorse.m_oHorseEntity.m_fMaxSpeed = speedBuffStepPlusTwo;
            }
            else
            {
                m_objHorse.m_oHorseEntity.m_fMaxSpeed = speedBuffOri;
            }
            // The initial speed follows at half the new top speed. SetMatchSpeed then recomputes
            // the model's normal and sprint caps, so the adjustment also reaches Pump.
            m_objHorse.m_oHorseEntity.m_fInitialSpeed = m_objHorse.m_oHorseEntity.m_fMaxSpeed * 0.5f;

            m_oMatchModel.SetMatchSpeed();
            m_objHorse.FACTOR_S = m_objHorse.m_oHorseEntity.m_fInitialSpeed;
        }

        m_oMatchModel.Update();
        m_oHorseSkill.UseSkill();

        m_objHorse.CheckMinSpeed();
    }

    //Called when this collider/rigidbody has begun touching another rigidbody/collider.
    private void OnCollisionEnter(Collision other)
    {
        m_objHorse.OnCollisionEnter(this.transform, other);
    }

    private void OnCollisionStay(Collision other)
    {
        m_objHorse.OnCollisionStay(this.transform, other);
    }

    //Called when this collider/rigidbody has stopped touching another rigidbody/collider.
    private void OnCollisionExit(Collision other)
    {
        m_objHorse.OnCollisionExit(other);
    }
}
