/*
 * Simulates one racing horse for a Unity scene. CHorse keeps two copies of speed and stamina. The
 * CHorseEntity fields hold the target values, which boosts, decay and clamps change. CHorse's own
 * m_fCurSpeed and m_fCurStamina are smoothed copies that ease toward those targets each frame and
 * drive movement. The same class also rolls jump success from a shuffled table, tracks the quarter
 * of the oval track and laps, and accumulates race time across pauses. CHorseEquipment sums the
 * stats of four CEquipment subclasses, one per gear slot.
 */
using UnityEngine;
using System;

public class CHorse
{
    private const float m_fStaminaConsume = 0.01f;
    private const float m_fStaminaRecovery = 0.8f;
    /// <summary>
    /// Speed band thresholds, used as fractions of FACTOR_S. Below T1*FACTOR_S stamina recovers
    /// fastest and speed never decays; above T2*FACTOR_S stamina drains and speed decays fastest.
    /// </summary>
    private const float T1 = 0.75f;
    private const float T2 = 1.50f;
    /// <summary>
    /// Size of the jump-outcome table, so each slot is worth one percent of jump success.
    /// </summary>
    private const int DataLength = 100;

    /// <summary>
    /// Holds the target speed, stamina and power, plus the max and initial limits. Most methods
    /// change these values and let AutoRiseSpeed and AutoRiseStamina ease the local copies toward
    /// them.
    /// </summary>
    public CHorseEntity m_oHorseEntity;
    /// <summary>
    /// Smoothed speed used by ToForward, the turn lerp rate and the speed bands. It can lag behind
    /// m_oHorseEntity.m_fCurSpeed for several frames.
    /// </summary>
    public float m_fCurSpeed;		
	public float m_fCurPower;		
	public float m_fCurStamina;		
	public float m_fAvoidConsumeStaminaTime;
	public float m_fAvoidDecSpeedTime;
	public int m_iHitAriseSpeedToolTimes;	
	public int m_iJumpTimesSuccess;   
	public float fAddSpeedTime;		
	public float fShieldTime;
	public float fAutoJumpTime;
	public int iJumpCount;	
	public int m_iLapCount;		
	public int m_fTotalRunLength;  
    public int m_iPart = 1; 
    /// <summary>
    /// Yaw offset for left() and right(), computed once from CFileData.sens_width in the
    /// constructor.
    /// </summary>
    private float m_fRotateDamp;
    public int m_iHitCount;
    public int m_iPerfectJumpCount;
    public float m_fJumpSuccessRate;


	protected string strLastHitObjName;
	protected Vector3 vtLastHitObjPos;


	protected Vector3 vtLastHitWaterPos;
    protected string strLastHitWaterName;
    protected Vector3 vtLastHitSandPos;   
    protected string strLastHitSandName;  
       
    protected float fBeginCollideTime;   
    protected float fBeginWaterTime;   
    protected float fBeginSandTime;   
	public int m_iCubeLineCount;
   
    protected float damping = 2.0f;
    protected float collDamping = 2.0f;
    public EuHorseState m_euState;
	public bool m_bJump;
    public Vector3 vtBeginJumpPos = Vector3.zero;
    public int m_iRank;	
	public float m_fPumpTime;	
	public bool bShake;						
	public bool m_bAvoidDecSpeed10;			
	public bool m_bAvoidConsumeStamina10;	
	public float m_fFullSpeedMoveNoDecStaminaTime;
	public bool m_bFullSpeedMove10;		
	public bool bAddSpeed = true;
	private int m_iLastRunSecond;		private int m_iCurRunSecond;	private bool bAddTime;
	

	public EuRaceState m_euRaceState;
	public bool m_bCollision;
	
	
	public int m_iCoinCount;
	public float m_fRotate_factor;
	public float m_fMinNearCurveDis;
	public float m_fMaxNearCurveDis;
	public float m_fOuterBoundCurve;  	
	protected ENUM_AI_OFF_DIREC m_euToDire;   
	protected float fMinNearStraDis = 114.5f;
	protected bool bLeft = true;
	protected bool bRight = true;
	protected CRect m_oRect;
	public int m_iLevel;
	
	/// <summary>
	/// Copied from the entity's initial power, stamina and speed by InitFieldData. They scale
	/// boosts, stamina recovery and the speed bands.
	/// </summary>
	float FACTOR_P;	public float FACTOR_S;	float FACTOR_N;
	/// <summary>
	/// Countdown in seconds to the next speed-decay step in AutoRiseSpeed.
	/// </summary>
	private float factorRistSpeed;
	/// <summary>
	/// Countdown in seconds to the next once-per-second stamina change in AutoRiseStamina.
	/// </summary>
	private float factorRiseStamina;
	private float percent;
	/// <summary>
	/// Set to 1 s by a boost. While it stays positive, AutoRiseSpeed holds the decay timer at 0.2 s
	/// so speed is not taken back right away.
	/// </summary>
	private float fIncreaseSpeedOffTime;
	/// <summary>
	/// One slot per percent of jump success; the count of true slots equals the success rate times
	/// 100.
	/// </summary>
	private bool[] arrJump = new bool[DataLength]; 
	
	public bool bJumpBar;
	public bool bPlayPushAnimation;

    /// <summary>
    /// Grows toward 1 each frame and sets what fraction of the remaining speed gap AutoRiseSpeed
    /// closes. It resets to 0 once the displayed speed snaps to the target.
    /// </summary>
    float fSpeedLerpFactor = 0f;
    private float fStartAddSpeedTime;
    /// <summary>
    /// Set only by AiIncreaseSpeed. It switches AutoRiseSpeed to a fixed 0.5 s ramp in place of the
    /// lerp.
    /// </summary>
    private bool bBalanceAddSpeed;
    /// <summary>
    /// Actual speed gained by the last boost after clamping to max speed, which the 0.5 s ramp adds
    /// back in steps.
    /// </summary>
    private float fAddedSpeed;

	protected Vector3 v3RotaAngle = Vector3.zero;
	/// <summary>
	/// InitFieldData must run before fAutoAddSpeed is set, because it fills FACTOR_S; otherwise the
	/// auto-boost ceiling would be 0. InitJumpData needs m_fJumpSuccessRate, so that field is
	/// assigned first.
	/// </summary>
	public CHorse(CHorseEntity horseEntity, float jumpRate,bool bPlayer)
	{
		this.m_oHorseEntity = horseEntity;
		m_fCurSpeed = horseEntity.m_fCurSpeed;
		m_fCurPower = horseEntity.m_fCurPower;
		m_fCurStamina = horseEntity.m_fCurStamina;
		m_fJumpSuccessRate = jumpRate;
		m_bPlayer = bPlayer;
		InitFieldData();

        m_fRotateDamp = CFileData.sens_width * 2.0f + 8.0f;
        InitJumpData();
		m_oCheckLapCount = new CheckLapCount(4);
        fAutoAddSpeed = T1 * FACTOR_S;
	}
	
	
	protected bool m_bChangeSpeed = true;
    protected float m_fCheckTime = 1f;


    protected float m_fCollisionInnerAngleFactor = 10.0f;      protected float m_fCollisionInnerPosFactor = 2.0f;
    public bool m_bLeftCollide;  
    public bool m_bRightCollide;
    protected int m_iMaxCollisionSpeed = 5;    
    public bool m_bPlayer;      public bool m_bAvoidWoodWall;
    public float m_fStartAvoidWallTime;   public float m_fStartRotateTime;
    protected CheckLapCount m_oCheckLapCount;        protected Quaternion quatTarget;
    public float fAutoAddSpeed;

	#region 操作方法

    private void InitJumpData()
    {

        // Truncates the rate, so 0.657 gives 65 true slots. A rate of 1 or more fills every slot,
        // and zero or a negative rate leaves all slots false.
        int iCount = (int)(m_fJumpSuccessRate * 100);


        for(int i = 0; i < DataLength; i++)
        {
            if (i < iCount)
            {
                arrJump[i] = true;
            }
            else
            {
                arrJump[i] = false;
            }
        }

        int iLast = DataLength - 1;

        // Each pass swaps a random slot with the last slot. This reorders the table but keeps the
        // count of true slots.
        for (int i = 0; i < DataLength; i++)
        {
            int x = UnityEngine.Random.Range(0, DataLength);
            bool temp = arrJump[x];
            arrJump[x] = arrJump[iLast];
            arrJump[iLast] = temp;
        }
    }

    /// <summary>
    /// Draws a slot with replacement, so the chance of true is the true-slot count divided by 100,
    /// whatever the shuffle order. A 0.65 rate gives 65 percent.
    /// </summary>
    public bool IsJump()
    {
        int index = UnityEngine.Random.Range(0, DataLength);
        return arrJump[index];
    }

    /// <summary>
    /// Resets per-race counters and state, and reloads the three FACTOR values from the entity's
    /// initial stats. It leaves the entity's current speed and stamina untouched.
    /// </summary>
    public void InitFieldData()
    {
        m_iLapCount = 0;
		m_fTotalRunLength = 0;
		m_iHitCount = 0;
		m_iJumpTimesSuccess = 0;
		m_iCubeLineCount = 0;
		m_iPerfectJumpCount = 0;
		strLastHitObjName = string.Empty;
		strLastHitSandName = string.Empty;
		strLastHitWaterName = string.Empty;
        m_iPart = 1;
        m_euRaceState = EuRaceState.raceBefore;
		m_iCoinCount = 0;
		m_iLevel = 1;   
		FACTOR_P = m_oHorseEntity.m_fInitialPower;
		FACTOR_N = m_oHorseEntity.m_fInitialStamina;
		FACTOR_S = m_oHorseEntity.m_fInitialSpeed;
		
		bPlayPushAnimation = false;
    }
	
	/// <summary>
	/// Below 0.1, both speeds are forced to 1, so turning from a standstill also starts the horse
	/// moving.
	/// </summary>
	void ChangeRotateFactor()
	{
        if (m_fCurSpeed < 0.1f)
        {
            m_fCurSpeed = 1;
            m_oHorseEntity.m_fCurSpeed = 1;
        }
	}

	/// <summary>
	/// Turns toward a yaw m_fRotateDamp less than the current one. The target is rebuilt from the
	/// current angle on each call, so holding the input keeps turning, at a rate of
	/// m_fRotate_factor times deltaTime per frame.
	/// </summary>
	public void left(Transform transform)
	{
		ChangeRotateFactor();     
		v3RotaAngle = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - m_fRotateDamp, transform.localEulerAngles.z);	
		quatTarget = Quaternion.Euler(v3RotaAngle);
        transform.rotation = Quaternion.Lerp(transform.rotation, quatTarget, m_fRotate_factor * Time.deltaTime);
	}
	
	/// <summary>
	/// Same as left() but with a caller-given angle. It is ignored while jumping or when bLeft is
	/// false.
	/// </summary>
	public void Left(Transform transform, float rotateAngle)
	{
		if( !bLeft || m_bJump)
		{
			return;
		}
        ChangeRotateFactor();

        v3RotaAngle = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - rotateAngle, transform.localEulerAngles.z);
        quatTarget = Quaternion.Euler(v3RotaAngle);
		// Turn rate rises with speed: at a speed of 20 the lerp fraction is (2 + 1) * deltaTime,
		// about 0.05 at 60 frames per second.
		transform.rotation = Quaternion.Lerp(transform.rotation, quatTarget, (2+m_fCurSpeed*0.05f) * Time.deltaTime);
    }	
	
	public void right(Transform transform)
	{ 
        ChangeRotateFactor();

		v3RotaAngle = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + m_fRotateDamp, transform.localEulerAngles.z);
      	quatTarget = Quaternion.Euler(v3RotaAngle);
        transform.rotation = Quaternion.Lerp(transform.rotation, quatTarget, m_fRotate_factor * Time.deltaTime);
	}
	
	public void Right(Transform transform, float rotateAngle)
	{
		if( !bRight || m_bJump)
		{
			return;
		}
        ChangeRotateFactor();


        v3RotaAngle = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + rotateAngle, transform.localEulerAngles.z);
        quatTarget = Quaternion.Euler(v3RotaAngle);
		transform.rotation = Quaternion.Lerp(transform.rotation, quatTarget, (2+m_fCurSpeed*0.05f) * Time.deltaTime);
	}
	
	
	/// <summary>
	/// Skipped entirely while m_bAvoidConsumeStamina10 is set, including the smoothing of the
	/// displayed stamina.
	/// </summary>
	public void AutoRiseStamina()
	{
		if(m_bAvoidConsumeStamina10)
        {
			return;
        }	
		factorRiseStamina -= Time.deltaTime;
		if(factorRiseStamina < 0)
		{
			// The change per second depends on the speed band, where v is the smoothed speed. With
			// FACTOR_S = 10 and FACTOR_N = 2: at v = 5 the low band gives 2*(4 - 2) = +4. At v =
			// 10 the middle band gives 2*(3 - 2) = +2. At v = 20 the high band gives 2*(0.5 - 2) =
			// -3.
			if(m_fCurSpeed < T1 * FACTOR_S)
			{
				m_oHorseEntity.m_fCurStamina += FACTOR_N * ( 4 - 4 * m_fCurSpeed / FACTOR_S);
			}else if(m_fCurSpeed >= T1 * FACTOR_S && m_fCurSpeed <= T2 * FACTOR_S)
			{
				m_oHorseEntity.m_fCurStamina += FACTOR_N * ( 3 - 2 * m_fCurSpeed/FACTOR_S);
			}else if(m_fCurSpeed > T2 * FACTOR_S)
			{
				m_oHorseEntity.m_fCurStamina += FACTOR_N * ( 0.5f - m_fCurSpeed/FACTOR_S);
			}
			CheckStamina();
			factorRiseStamina = 1.0f;
		}
		// The displayed stamina moves a deltaTime fraction of the gap toward the entity value each
		// frame, so it trails after each jump.
		m_fCurStamina = Mathf.Lerp(m_fCurStamina, m_oHorseEntity.m_fCurStamina, Time.deltaTime);
	}

    /// <summary>
    /// 得到的变化量基本都是一致的，如果玩家在加速，则在此函数的增量上增加
    /// </summary>
    public void AutoRiseSpeed()
    {
        // In ramp mode each frame adds percent * fAddedSpeed, where percent grows from 0 to 1 over
        // 0.5 s. The result is capped at the target, and the speed snaps to the target once 0.5 s
        // have passed.
        if (bBalanceAddSpeed)
        {
            if (Time.time - fStartAddSpeedTime >= 0.5f)
            {
                m_fCurSpeed = m_oHorseEntity.m_fCurSpeed;
                bBalanceAddSpeed = false;
            }
            else
            {
                percent = (Time.time - fStartAddSpeedTime) / 0.5f;
                m_fCurSpeed += percent * fAddedSpeed;
                if (m_fCurSpeed > m_oHorseEntity.m_fCurSpeed)
                {
                    m_fCurSpeed = m_oHorseEntity.m_fCurSpeed;
                }
            }
            // Returning here skips the lerp, the zero floor, the decay and CheckSpeed until the
            // ramp ends.
            return;
        }
        fSpeedLerpFactor =Mathf.Lerp(fSpeedLerpFactor, 1, Time.deltaTime);
        // Closes a growing fraction of the gap each frame. Once the factor passes 0.97, the speed
        // snaps to the target and the factor restarts from 0.
        m_fCurSpeed += (m_oHorseEntity.m_fCurSpeed - m_fCurSpeed) * fSpeedLerpFactor;     
        if (fSpeedLerpFactor > 0.97f)
        {
            fSpeedLerpFactor = 0.0f;
            m_fCurSpeed = m_oHorseEntity.m_fCurSpeed;
        }
        // A target below 0.2 stops the horse outright, which keeps the lerp from crawling toward
        // zero.
        if (m_oHorseEntity.m_fCurSpeed < 0.2f)
        {
            m_fCurSpeed = m_oHorseEntity.m_fCurSpeed = 0.0f;
        }
        
        float dot = 0.5f;       
        this.factorRistSpeed -= Time.deltaTime;
        fIncreaseSpeedOffTime -= Time.deltaTime;
        // A recent boost pins the decay timer at 0.2 s, so the first decay step comes 0.2 s after
        // the hold-off ends.
        if (fIncreaseSpeedOffTime > 0) factorRistSpeed = 0.2f;
        // Every 0.5 s, the target drops by 0.625 in the middle band or by 1.25 at T2*FACTOR_S and
        // above. Below T1*FACTOR_S the speed does not decay.
        if (fIncreaseSpeedOffTime < 0 && factorRistSpeed < 0)
        {
            if (m_fCurSpeed >= T1 * FACTOR_S && m_fCurSpeed < T2 * FACTOR_S)
            {
                m_oHorseEntity.m_fCurSpeed -= dot * 1.25f;
            }
            else if (m_fCurSpeed >= T2 * FACTOR_S)
            {
                m_oHorseEntity.m_fCurSpeed -= dot * 2.5f;
            }
            factorRistSpeed = 0.5f;
        }
        CheckSpeed();
    }


    /// <summary>
    /// Cuts the target by 3. A result under 1 becomes 0. The displayed speed snaps to it, with no
    /// easing.
    /// </summary>
    public void DecreaseSpeed()
    {
        m_oHorseEntity.m_fCurSpeed -= 3;
        if (m_oHorseEntity.m_fCurSpeed < 1)
        {
            m_oHorseEntity.m_fCurSpeed = 0;
            m_fCurSpeed = 0;
        }
        m_fCurSpeed = m_oHorseEntity.m_fCurSpeed;
    }

	/// <summary>
	/// Clamps only the entity's target speed to the range 0 to max; m_fCurSpeed is not changed
	/// here.
	/// </summary>
	public void CheckSpeed()
	{
		m_oHorseEntity.m_fCurSpeed = m_oHorseEntity.m_fCurSpeed > m_oHorseEntity.m_fMaxSpeed ? m_oHorseEntity.m_fMaxSpeed : m_oHorseEntity.m_fCurSpeed;
        if (m_oHorseEntity.m_fCurSpeed < 0)
		{
			m_oHorseEntity.m_fCurSpeed = 0;
		}
	}

    /// <summary>
    /// Instant boost. The displayed speed jumps to the new target, and the decay hold-off is not
    /// started.
    /// </summary>
    public void IncreaseSpeedInTime()
    {
        if(!bAddSpeed || m_bJump)
        {
            return;
        }
        // Boosting needs at least 30 percent stamina. With 80/100 stamina and FACTOR_P = 5, the
        // gain is 1.25 * 0.8 * 5 = 5.
        float percent = m_oHorseEntity.m_fCurStamina / m_oHorseEntity.m_fMaxStamina;
        if (percent >= 0.3f)                           
        {
            m_oHorseEntity.m_fCurSpeed += 1.25f * percent * FACTOR_P;
            m_fCurSpeed = m_oHorseEntity.m_fCurSpeed;
            CheckSpeed();
        }
    } 

	public void IncreaseSpeed()
	{
        if (!bAddSpeed || m_bJump)
        {
            return;
        }
        
		float percent = m_oHorseEntity.m_fCurStamina / m_oHorseEntity.m_fMaxStamina;
		if(percent >= 0.3f)                           
		{
            // Records the target before and after the clamp, so fAddedSpeed is the real gain. From
            // 18 with max 20, a +5 boost stores 2.
            fAddedSpeed = m_oHorseEntity.m_fCurSpeed;
			m_oHorseEntity.m_fCurSpeed += 1.25f * percent * FACTOR_P;
			fIncreaseSpeedOffTime = 1.0f;
            fStartAddSpeedTime = Time.time;
		    CheckSpeed();
            fAddedSpeed = m_oHorseEntity.m_fCurSpeed - fAddedSpeed;
		}
	}

    /// <summary>
    /// Same boost as IncreaseSpeed, but bBalanceAddSpeed makes AutoRiseSpeed apply the gain as a
    /// 0.5 s ramp instead of the lerp.
    /// </summary>
    public void AiIncreaseSpeed()
    {
        if (!bAddSpeed || m_bJump)
        {
            return;
        }

        float percent = m_oHorseEntity.m_fCurStamina / m_oHorseEntity.m_fMaxStamina;
        if (percent >= 0.3f)
        {
            fAddedSpeed = m_oHorseEntity.m_fCurSpeed;
            m_oHorseEntity.m_fCurSpeed += 1.25f * percent * FACTOR_P;
            fIncreaseSpeedOffTime = 1.0f;
            fStartAddSpeedTime = Time.time;
            bBalanceAddSpeed = true;
            CheckSpeed();
            fAddedSpeed = m_oHorseEntity.m_fCurSpeed - fAddedSpeed;
        }
    }

    /// <summary>
    /// Small automatic boost, applied only while the displayed speed is at or under fAutoAddSpeed
    /// (0.75 * FACTOR_S).
    /// </summary>
    public void AutoIncreaseSpeed()
    {
        if(m_fCurSpeed > fAutoAddSpeed)
        {
            return;
        }
        float percent = m_oHorseEntity.m_fCurStamina / m_oHorseEntity.m_fMaxStamina;
        if (percent >= 0.3f)
        {
            // One tenth of a full boost: full stamina with FACTOR_P = 4 adds 0.5.
            m_oHorseEntity.m_fCurSpeed += 1.25f * percent * FACTOR_P * 0.1f;
            fIncreaseSpeedOffTime = 1.0f;
            CheckSpeed();
        }
    }

	/// <summary>
	/// Raises only the entity target to at least 5; the displayed speed follows through
	/// AutoRiseSpeed.
	/// </summary>
	public void CheckMinSpeed()
	{
		m_oHorseEntity.m_fCurSpeed = m_oHorseEntity.m_fCurSpeed < 5 ? 5 : m_oHorseEntity.m_fCurSpeed;
	}
	
	public void SetZeroOfSpeed()
    {
		m_fCurSpeed = 0;
		m_oHorseEntity.m_fCurSpeed = 0;
    }
	
	/// <summary>
	/// Power is capped at the initial power, not at a separate maximum, and floored at 0.
	/// </summary>
	public void CheckPower()
	{
		if(m_oHorseEntity.m_fCurPower > m_oHorseEntity.m_fInitialPower)
		{
			m_oHorseEntity.m_fCurPower = m_oHorseEntity.m_fInitialPower;
		}
		if(m_oHorseEntity.m_fCurPower < 0)
		{
			m_oHorseEntity.m_fCurPower = 0;
		}
    }
	
	public void CheckStamina()
	{
		if(m_oHorseEntity.m_fCurStamina > m_oHorseEntity.m_fMaxStamina)
		{
			m_oHorseEntity.m_fCurStamina = m_oHorseEntity.m_fMaxStamina;
		}
		if(m_oHorseEntity.m_fCurStamina < 0)
		{
			m_oHorseEntity.m_fCurStamina = 0;
		}
    }

    /// <summary>
    /// Adds 10 percent of max stamina to the target, then clamps it to max.
    /// </summary>
    public void AddStaminaByPerfectJump()
    {
        m_oHorseEntity.m_fCurStamina += 0.1f * m_oHorseEntity.m_fMaxStamina;
		CheckStamina();
    }

	
	#endregion	

    /// <summary>
    /// Splits the oval into four parts: z &gt;= 130 is part 2, z &lt;= -130 is part 4, and the rest
    /// is part 1 for x &gt; 0 or part 3 otherwise.
    /// </summary>
    public void GetCurPart(Vector3 position)
    {
        if (position.z >= 130f)
        {
            m_iPart = 2;
        }
        else if (position.z <= -130f)
        {
            m_iPart = 4;
        }
        else if (position.x > 0f)
        {
            m_iPart = 1;
            // A lap counts only inside the z window from -93 to -63 in part 1, and only when
            // m_oCheckLapCount agrees. The history is cleared afterward.
            if (position.z > -93f && position.z < -63f && m_oCheckLapCount.IsAddLap())
            {
                m_iLapCount++;
                m_oCheckLapCount.Clear();
            }
        }
        else
        {
            m_iPart = 3;
        }
        // Pushed after the lap check, so the current part is not yet in the history when IsAddLap
        // is asked.
        m_oCheckLapCount.Push(m_iPart);
    }
	
	
	/// <summary>
	/// Base versions do nothing or return 0 or false; subclasses supply the real track and
	/// collision logic.
	/// </summary>
	public virtual void AutoCheckPos(Transform transform){}
	public virtual float GetHorseRunLength(Vector3 pos)
	{
		return 0.0f;
	}
	
	#region 碰撞事件
	public virtual void OnCollisionExit(Collision other){}
	
	public virtual void OnCollisionEnter(Transform transform, Collision other){}
	
	public virtual void OnCollisionStay(Transform transform, Collision other){}
	#endregion
	

	/// <summary>
	/// Moves along the facing direction by the smoothed speed, so boosts take effect on screen only
	/// as m_fCurSpeed catches up.
	/// </summary>
	public void ToForward(Transform transform)
	{
        transform.position += transform.forward * m_fCurSpeed * Time.deltaTime;
	}

    public virtual bool IsInnerBoundOfField(float px, float pz)
    {
        return false;
    }

    public virtual bool IsOuterBoundOfField(float px, float pz)
    {
        return false;
    }

	/// <summary>
	/// Always shows the full sum, unlike GetSecondData, which drops the current segment during a
	/// pause.
	/// </summary>
	public string ShowTime()
	{
		return (m_iLastRunSecond + m_iCurRunSecond).ToString();
	}
    /// <summary>
    /// 计算比赛已用时间
    /// </summary>
	public void CalculateGameTime()
    {
        // Whole seconds since GameLogic.fStartRacingTime, truncated. bAddTime marks that this
        // segment has not yet been folded in.
        m_iCurRunSecond = (int)(Time.time - GameLogic.fStartRacingTime);
        bAddTime = true;
    }

    /// <summary>
    /// Folds the current segment into the total once. The bAddTime guard stops repeated pause calls
    /// from adding it twice.
    /// </summary>
    public void SetPauseGameTime()
    {
        if (bAddTime)
        {
            m_iLastRunSecond += m_iCurRunSecond;
            bAddTime = false;
        }
    }

    /// <summary>
    /// During a pause only the folded total counts. Otherwise, with 30 s folded and 12 s current,
    /// it returns 42.
    /// </summary>
    public int GetSecondData()
    {
        if (GameLogic.m_euRaceState == EuRaceState.racePause)
            return m_iLastRunSecond;
        return m_iLastRunSecond + m_iCurRunSecond;
    }


    #region 判断当前传送点是否在弯道内的的矩形区域之内
    /// <summary>
    /// Builds a 3.36-wide quadrilateral from the horse's position to a point 2.8 * k ahead along
    /// its facing (behind if k is negative), then tests another object's x and z against it; y is
    /// ignored.
    /// </summary>
    public bool IsInside(Transform transform, int k, Transform otherTransform)
    {
        float x1, z1, x2, z2, x3, z3, x4, z4;

        Vector3 v1 = transform.position + transform.forward * 2.8f * k;
        Vector3 v2 = transform.position;	
		
		// Beyond |z| = 130, each end point is widened with Quar.InnerOffPoint and Quar.OutOffPoint
		// by 1.68 instead of a plain x offset.
		if(Mathf.Abs(v2.z) > 130)
		{																		
			x4 = v2.x;
            z4 = v2.z;
            Quar.InnerOffPoint(ref x4, ref z4, 1.6800001f);		
            x3 = v2.x;
            z3 = v2.z;
            Quar.OutOffPoint(ref x3, ref z3, 1.6800001f);
			x1 = v1.x; z1 = v1.z;
            Quar.InnerOffPoint(ref x1, ref z1, 1.6800001f);		
            x2 = v1.x; z2 = v1.z;
            Quar.OutOffPoint(ref x2, ref z2, 1.6800001f);
		}
		else
		{
			// On the straights the width lies along x. The corner order is mirrored for x < 0 so
			// that p1 to p4 still run around the edge of the quad in sequence.
			if(v2.x > 0)
			{
				x1 = v1.x - 1.6800001f; z1 = v1.z;
				x2 = v1.x + 1.6800001f; z2 = v1.z;
				x3 = v2.x + 1.6800001f; z3 = v2.z;
				x4 = v2.x - 1.6800001f; z4 = v2.z;
					

			}
			else
			{
				x1 = v1.x + 1.6800001f; z1 = v1.z;
				x2 = v1.x - 1.6800001f; z2 = v1.z;
				x3 = v2.x - 1.6800001f; z3 = v2.z;
				x4 = v2.x + 1.6800001f; z4 = v2.z;
			}
		}	
		
		if(Quar.IsInside(new Point(x1, z1), new Point(x2, z2), new Point(x3, z3), new Point(x4, z4), new Point(otherTransform.position.x, otherTransform.position.z)))
		{
			return true;
		}
		return false;
    }
	#endregion
}



/// <summary>
/// Plain stat record. Initial values set the FACTOR scales in CHorse, current values are the
/// targets CHorse changes, and max values bound the clamps.
/// </summary>
public class CHorseEntity
{
    /// <summary>
    /// 马的ID
    /// </summary>
    public int m_iId;
    /// <summary>
    /// 马的初始速度（速度潜力初始值）
    /// </summary>
    public float m_fInitialSpeed;
    /// <summary>
    /// 马的初始体力（即力量潜力初始值）
    /// </summary>
    public float m_fInitialStamina;
    /// <summary>
    /// 马的初始爆发（即耐力潜力初始值）
    /// </summary>
    public float m_fInitialPower;
    /// <summary>
    /// 马的最大速度
    /// </summary>
    public float m_fMaxSpeed;
    /// <summary>
    /// 马的最大体力
    /// </summary>
    public float m_fMaxStamina;
    /// <summary>
    /// 马的普通分配率
    /// </summary>
    public float m_fNormalAssignRate;
    /// <summary>
    /// 马的冲刺分配率
    /// </summary>
    public float m_fSprintAssignRate;
    /// <summary>
    /// 马的跳跃概率
    /// </summary>
    public float m_fJumpProbability;

    /// <summary>
    /// 马的当前速度
    /// </summary>
    public float m_fCurSpeed;
    /// <summary>
    /// 马的当前爆发
    /// </summary>
    public float m_fCurPower;
    /// <summary>
    /// 马的当前体力
    /// </summary>
    public float m_fCurStamina;
	

    /// <summary>
    /// Current stamina starts at maxStamina, not at the stamina argument, which only sets the
    /// initial stamina factor. This overload leaves the assign rates and jump probability at 0.
    /// </summary>
    public CHorseEntity(int id, float speed, float maxSpeed,  float power, float stamina, float maxStamina)
    {
        this.m_iId = id;
        this.m_fInitialPower = power;
        this.m_fInitialSpeed = speed;
        this.m_fInitialStamina = stamina;

        this.m_fMaxSpeed = maxSpeed;
        this.m_fMaxStamina = maxStamina;

        this.m_fCurSpeed = speed;
        this.m_fCurPower = power;
        this.m_fCurStamina = maxStamina;
    }
    public CHorseEntity(int id, float speed, float maxSpeed, float power, float stamina, float maxStamina, float normalAssignRate,
        float sprintAssignRate, float jumpPorbability)
    {
        this.m_iId = id;
        this.m_fInitialPower = power;
        this.m_fInitialSpeed = speed;
        this.m_fInitialStamina = stamina;

        this.m_fMaxSpeed = maxSpeed;
        this.m_fMaxStamina = maxStamina;

        this.m_fCurSpeed = speed;
        this.m_fCurPower = power;
        this.m_fCurStamina = maxStamina;

        this.m_fNormalAssignRate = normalAssignRate;
        this.m_fSprintAssignRate = sprintAssignRate;
        this.m_fJumpProbability = jumpPorbability;
    }
}

/// <summary>
/// Each total is the plain sum over the four slots. All four parts must be non-null, or the getters
/// throw NullReferenceException.
/// </summary>
public class CHorseEquipment
{
  public CReins m_oReins;
  public CSaddle m_oSaddle;
  public CShoe m_oShoe;
  public CWhip m_oWhip;

  public CHorseEquipment(CReins reins, CSaddle saddle, CShoe shoe, CWhip whip)
  {
      this.m_oReins = reins;
      this.m_oSaddle = saddle;
      this.m_oShoe = shoe;
      this.m_oWhip = whip;
  }

  public float GetInitSpeed()
  {
      return m_oReins.GetInitSpeed() + m_oSaddle.GetInitSpeed() + m_oShoe.GetInitSpeed() + m_oWhip.GetInitSpeed();
  }

  public float GetInitStamina()
  {
      return m_oReins.GetInitStamina() + m_oSaddle.GetInitStamina() + m_oShoe.GetInitStamina() + m_oWhip.GetInitStamina();
  }

  public float GetInitPower()
  {
      return m_oReins.GetInitPower() + m_oSaddle.GetInitPower() + m_oShoe.GetInitPower() + m_oWhip.GetInitPower();
  }

  public float GetAddSpeed()
  {
      return m_oReins.GetAddSpeed() + m_oSaddle.GetAddSpeed() + m_oShoe.GetAddSpeed() + m_oWhip.GetAddSpeed();
  }

  public float GetAddStamina()
  {
      return m_oReins.GetAddStamina() + m_oSaddle.GetAddStamina() + m_oShoe.GetAddStamina() + m_oWhip.GetAddStamina();
  }

  public float GetAddPower()
  {
      return m_oReins.GetAddPower() + m_oSaddle.GetAddPower() + m_oShoe.GetAddPower() + m_oWhip.GetAddPower();
  }
}


/********************************************************************************
 *						马装备类										* 
 *						对象装备属性
 *						用户装备属性
 *						各装备的属性
 *		
 *******************************************************************************/

public class CEquipment
{
    /// <summary>
    /// 马具的ID
    /// </summary>
    public int m_iId;
    /// <summary>
    /// 马具的名称
    /// </summary>
    public string m_strName;
    /// <summary>
    /// 马具的图标ID
    /// </summary>
    public int m_iIcon;
    /// <summary>
    /// 马具的描述
    /// </summary>
    public string m_strDescrible;
    /// <summary>
    /// 马具的价格
    /// </summary>
    public float m_fValue;
    /// <summary>
    /// 马具的等级限制
    /// </summary>
    public float m_fLevelLimit;

    #region 各项属性值
    /// <summary>
    /// 马具的初始值
    /// </summary>
    public float m_fInitSpeed;
    /// <summary>
    /// 马具的增加速度
    /// </summary>
    public float m_fAddSpeed;
    /// <summary>
    /// 马具的速度最大限制
    /// </summary>
    public float m_fLimitSpeed;
    /// <summary>
    /// 马具的速度增加的限制
    /// </summary>
    public float m_fLimitAddSpeed;

    /// <summary>
    /// 马具的初始爆发
    /// </summary>
    public float m_fInitPower;
    public float m_fAddPower;

    /// <summary>
    /// 马具的初始体力
    /// </summary>
    public float m_fInitStamina;
    /// <summary>
    /// 马具的体力增加值
    /// </summary>
    public float m_fAddStamina;
    /// <summary>
    /// 马具的体力的最大限制
    /// </summary>
    public float m_fLimitStamina;
    /// <summary>
    /// 马具的体力增加的限制
    /// </summary>
    public float m_fLimitAddStmina;
    #endregion
    /// <summary>
    /// Stores every value as given. Of these, only the getters below are read by CHorseEquipment;
    /// the limit fields have no getter here.
    /// </summary>
    public CEquipment(int id, string name, int icon, string strDesc, float value, float levelmit, float initSpeed, float addSpeed, float limitSpeed,  
        float limitAddSpeed, float initPower, float addPower, float initStamina, float addStamina, float limitStamina, float limitAddStamina)
    {
        this.m_iId = id;
        this.m_strName = name;
        this.m_iIcon = icon;
        this.m_strDescrible = strDesc;
        this.m_fValue = value;
        this.m_fLevelLimit = levelmit;

        this.m_fInitSpeed = initSpeed;
        this.m_fAddSpeed = addSpeed;
        this.m_fLimitSpeed = limitSpeed;
        this.m_fLimitAddSpeed = limitAddSpeed;
        
        this.m_fInitPower = initPower;
        this.m_fAddPower = addPower;

        this.m_fInitStamina = initStamina;
        this.m_fAddStamina = addStamina;
        this.m_fLimitStamina = limitStamina;
        this.m_fLimitAddStmina = limitAddStamina;
    }

    #region 对装备系统惟一的公共方法

    public float GetInitSpeed()
    {
        return m_fInitSpeed;
    }

    public float GetInitStamina()
    {
        return m_fInitStamina;
    }

    public float GetInitPower()
    {
        return m_fInitPower;
    }

    public float GetAddSpeed()
    {
        return m_fAddSpeed;
    }
    public float GetAddStamina()
    {
        return  m_fAddStamina;
    }
    public float GetAddPower()
    {
        return m_fAddPower;
    }

    #endregion
}

/// <summary>
/// Adds nothing to CEquipment. The separate type lets CHorseEquipment require a reins item in that
/// slot, and the same holds for the saddle, shoe and whip classes below.
/// </summary>
public class CReins : CEquipment
{
    public CReins(int id, string name, int icon, string strDesc, float value, float levelmit, float initSpeed, float addSpeed,
        float limitSpeed, float limitAddSpeed, float initPower, float addPower, float initStamina, float addStamina, float limitStamina, float limitAddStamina)
        : base(id, name, icon, strDesc, value, levelmit, initSpeed, addSpeed, limitSpeed, limitAddSpeed, initPower, addPower, initStamina, addStamina, limitStamina, limitAddStamina)
    {
    }

}

public class CSaddle : CEquipment
{
    public CSaddle(int id, string name, int icon, string strDesc, float value, float levelmit, float initSpeed, float addSpeed,
        float limitSpeed, float limitAddSpeed, float initPower, float addPower, float initStamina, float addStamina, float limitStamina, float limitAddStamina)
        : base(id, name, icon, strDesc, value, levelmit, initSpeed, addSpeed, limitSpeed, limitAddSpeed, initPower, addPower, initStamina, addStamina, limitStamina, limitAddStamina)
    {
    }
}


public class CShoe : CEquipment
{
    public CShoe(int id, string name, int icon, string strDesc, float value, float levelmit, float initSpeed, float addSpeed,
        float limitSpeed, float limitAddSpeed, float initPower, float addPower, float initStamina, float addStamina, float limitStamina, float limitAddStamina)
        : base(id, name, icon, strDesc, value, levelmit, initSpeed, addSpeed, limitSpeed, limitAddSpeed, initPower, addPower, initStamina, addStamina, limitStamina, limitAddStamina)
    {
    }
}

public class CWhip : CEquipment
{
    public CWhip(int id, string name, int icon, string strDesc, float value, float levelmit, float initSpeed, float addSpeed,
    float limitSpeed, float limitAddSpeed, float initPower, float addPower, float initStamina, float addStamina, float limitStamina, float limitAddStamina)
        : base(id, name, icon, strDesc, value, levelmit, initSpeed, addSpeed, limitSpeed, limitAddSpeed, initPower, addPower, initStamina, addStamina, limitStamina, limitAddStamina)
    {
    }
}
