/*
 * Adds movement rules for an oval track to the base horse: two straights (x > 0 and x < 0, |z| ≤
 * 130) joined by arcs centred at (0, 130) and (0, −130). Unity collision callbacks switch on the
 * other object's layer. Ground and obstacle layers cut speed, and repeat hits on one obstacle are
 * filtered out. Bar and horse contacts steer and push the transform, driven by contact timers and
 * once-per-contact flags that OnCollisionExit resets. The lane-change checks scan horse positions
 * held by GameLogic to see whether a 1.68 sideways step is free, and GetHorseRunLength turns a
 * position plus lap checkpoints into distance run, 1200 per lap.
 */
using System;
using UnityEngine;

public class CHorseInRingSite : CHorse
{
    protected const float m_fFieldMid = 119.0f;

    /// <summary>
    /// Scratch value for GetHorseRunLength: the distance into the current lap before the lap total
    /// and the −37 offset are applied.
    /// </summary>
    float curLapLength = 0.0f;
    /// <summary>
    /// Reused by GetHorseRunLength to hold the horse's offset from the arc centre in the x/z plane,
    /// with z stored in the Vector2's y.
    /// </summary>
    Vector2 vtFromArcCenter = new Vector2();
    /// <summary>
    /// Reference direction the arc angle is measured from: +x for the arc at z = +130 and −x for
    /// the arc at z = −130.
    /// </summary>
    Vector2 vtBoundary = new Vector2();
    /// <summary>
    ///圆弧角速度与缩短距离的转化比例
    /// </summary>
    float halfCircleLength = 340.0f;


    /// <summary>
    /// 场地各部分边界约束
    /// </summary>
    protected string[] m_arrStrCollision;//只存储最后两次的名字
    /// <summary>
    /// Index of the slot in m_arrStrCollision that holds the most recent name; IsAgainChange
    /// toggles it between 0 and 1.
    /// </summary>
    protected int m_strIndex;
    /// <summary>
    /// All three flags are squared radii, measured from whichever arc centre matches the sign of z,
    /// so callers compare them with x² + (z ∓ 130)² and never take a square root.
    /// </summary>
    protected float m_fMidDistFlag;
    protected float m_fInnerDistFlag;
    protected float m_fOuterDistFlag;
   
    /// <summary>
    /// 圆形场地碰撞
    /// </summary>
    bool bEnterCollision = true;           //判断当前碰撞加速此只触发一次
    /// <summary>
    /// Shared by CollisionWithBar and DealHorseCollision: 1 minus 0.006 per degree of misalignment.
    /// DealHorseCollision later reads it again to set the turn rate.
    /// </summary>
    float factor;                           //碰撞时速度变化系数
    bool bBeginTime = true;                //在碰撞状态下只获取碰撞触发开始时间
    /// <summary>
    /// Time.time when the current bar contact began; CollisionWithBar uses the elapsed time as its
    /// push and lerp amount.
    /// </summary>
    float fBeginRotateTime;                 //设置碰撞后旋转的开始时间
    bool bBeginTimeCollideHorse = true;    //定时与马碰撞后的起始时间
    /// <summary>
    /// Same role as fBeginRotateTime, but for horse-to-horse contact; bBeginTimeCollideHorse makes
    /// it latch only on the first frame of a contact.
    /// </summary>
    float fBeginRotateTimeCollideHorse;     //马之间碰撞后转动开始时间

    /// <summary>
    /// The base constructor runs first; InitOtherData then sets the ring-specific radii and state.
    /// </summary>
    public CHorseInRingSite(CHorseEntity horseEntity, float jumpRate, bool bPlayer)
        : base(horseEntity, jumpRate, bPlayer)
    {
        InitOtherData();
    }
    /// <summary>
    /// Sets the ring geometry thresholds and resets lane-change state. It must run before any
    /// collision or lane query, because those read these values.
    /// </summary>
    protected void InitOtherData()
    {
        // 120² = 14400 splits each arc into an inner half and an outer half for IsOutOrInnerCurve.
        m_fMidDistFlag = 120f * 120f;
        m_fInnerDistFlag = 106f * 106f;           //记录场地内环距中心点距离的平方,用于判定马出界
        m_fOuterDistFlag = 133f * 133f;             //记录场地外环距中心点距离的平方,用于判定马出界
        //中间的部分
        m_arrStrCollision = new string[2];//只存储最后两次的名字
        m_strIndex = 0;

        // Unlike the squared values on the next lines, this is a plain radius, 114.5.
        // IsInnerOffCurve and IsInnerBoundOfField compare it against un-squared distances.
        m_fMinNearCurveDis = Mathf.Sqrt(114.5f * 114.5f);//这里改了值是为了和圆弧环形最小距离匹配
        // Squared outer radius, 127² = 16129, used by IsOuterBoundOfField on the arcs.
        // m_fMaxNearCurveDis, 128² = 16384, is the limit IsOuterOffCurve uses for lane changes.
        m_fOuterBoundCurve = 127f * 127f;
        m_fMaxNearCurveDis = (128 * 128f);
        m_euToDire = ENUM_AI_OFF_DIREC.enum_default;
        m_euState = EuHorseState.enum_stop;

        m_oRect = new CRect();
    }
    /// <summary>
    /// Clears every per-contact flag, so the next contact starts fresh. The bar speed factor can
    /// then apply once again, and both contact timers restart at zero push.
    /// </summary>
    public override void OnCollisionExit(Collision other) //马解除碰撞，恢复数值
    {
        switch (other.gameObject.layer)
        {
            case 24://水面
                CloneToolParticleEffect.instance.ReSetParticleSplashPos(m_oHorseEntity.m_iId);
                break;
            case 25://沙面
                CloneToolParticleEffect.instance.ReSetParticleDustPos(m_oHorseEntity.m_iId);
                break;
        }

        // These flags go back to their defaults here because DealHorseCollision and
        // CollisionWithBar switch them off for the length of a contact.
        bAddSpeed = true;
        m_bCollision = false;
        bLeft = true;
        bRight = true;
        bEnterCollision = true;
        bBeginTime = true;
        bBeginTimeCollideHorse = true;
        m_bLeftCollide = false;
        m_bRightCollide = false;
    }
    /// <summary>
    /// Fires once per new contact. Layers 19, 21 and 26 also get per-frame handling in
    /// OnCollisionStay, while the speed cuts on layers 15, 16, 24 and 25 happen only here.
    /// </summary>
    public override void OnCollisionEnter(Transform transform, Collision other)
    {
        switch (other.gameObject.layer)
        {
            case 11://低障碍物
                m_bAvoidWoodWall = true;
                break;
            case 13://马胸
                break;
            case 18://马尾
                break;
            case 23://高障碍物
                m_bAvoidWoodWall = true;
                break;
            case 17://跳跃区域                            
                // A horse jumps on entering this zone if it is AI-controlled, if it is the player
                // after the race has ended, or while fAutoJumpTime is positive.
                if ((!m_bPlayer) || (m_bPlayer && m_euRaceState == EuRaceState.raceEnd) || fAutoJumpTime > 0)
                {
                    m_bJump = true;
                }
                break;
            case 19://栏杆
                //杆子碰撞音效
                if (m_bPlayer)
                {
                    //播放杆子音效
                    CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_easy);
                }
                // The bar response also runs every frame in OnCollisionStay; the speed factor
                // inside it applies only on the first call of a contact.
                CollisionWithBar(transform, other);
                break;
            case 16://障碍区域
                if (m_bPlayer)
                {
                    CPlayer.m_oInstance.SetCollisionForbidAddSpeed();
                }
                {
                    // A hit counts as new if the parent name differs from the last one recorded.
                    // With the same name, it also counts if the parent sits more than 2 units from
                    // the last recorded position and more than 0.1 s have passed since that hit.
                    bool bLastObstacleChange = false;                             //判定障碍是不是两次都碰了一个
                    if (strLastHitObjName.Equals(other.gameObject.transform.parent.name))
                    {
                        if ((Vector3.Distance(vtLastHitObjPos, other.gameObject.transform.parent.position) > 2f)
                            && Time.time - fBeginCollideTime > 0.1f)
                        {
                            bLastObstacleChange = true;
                        }
                    }
                    else
                    {
                        bLastObstacleChange = true;
                    }
                    if (bLastObstacleChange)
                    {
                        // Speed only falls while it is above 30% of max, and it never drops below
                        // that floor. With max 40 the floor is 12: 30 × 0.35 = 10.5 is raised to
                        // 12, and a current speed of 10 is left alone.
                        float fMaxSpeedDone = m_oHorseEntity.m_fMaxSpeed * 0.3f;
                        if (m_oHorseEntity.m_fCurSpeed > fMaxSpeedDone)
                        {
                            m_oHorseEntity.m_fCurSpeed *= 0.35f;
                            if (m_oHorseEntity.m_fCurSpeed < fMaxSpeedDone)
                            {
                                m_oHorseEntity.m_fCurSpeed = fMaxSpeedDone;
                            }
                        }
                        //判断当前障碍名字和上一个障碍名字是否相同
                        strLastHitObjName = other.gameObject.transform.parent.name;
                        vtLastHitObjPos = other.gameObject.transform.parent.position;
                        fBeginCollideTime = Time.time;//记录碰撞开始时间
                        m_iHitCount++;
                    }
                }
                break;
            case 15://台阶区域
                if (m_bPlayer)
                {
                    CPlayer.m_oInstance.SetCollisionForbidAddSpeed();
                }
                // Sets speed to a flat 25% of max, with no de-duplication. Both the entity's speed
                // and this object's speed field get the value.
                m_oHorseEntity.m_fCurSpeed =  m_oHorseEntity.m_fMaxSpeed*0.25f;
                m_fCurSpeed = m_oHorseEntity.m_fCurSpeed;
                break;
            case 14://跨栏区域
                break;
            case 24://水面
                {
                    if (m_bPlayer)
                    {
                        CPlayer.m_oInstance.SetCollisionForbidAddSpeed();
                    }
                    CloneToolParticleEffect.instance.SetParticleSplashPos(m_oHorseEntity.m_iId, other.contacts[0].point);//设置飞溅水花的位置
                    // The splash sound plays for the player's horse, or for any horse whose run
                    // length is within 10 of the player's.
                    if (m_bPlayer || (CPlayer.m_oInstance != null
                        && Mathf.Abs(m_fTotalRunLength - CPlayer.m_oInstance.m_objHorse.m_fTotalRunLength) < 10))
                    {
                        CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_water);
                    }
                    bool bLastObstacleChange = false;                             //判定障碍是不是两次都碰了一个
                    if (strLastHitWaterName.Equals(other.gameObject.transform.parent.name))
                    {
                        if ((Vector3.Distance(vtLastHitWaterPos, other.gameObject.transform.parent.position) > 2f)
                            && (Time.time - fBeginWaterTime > 0.1f))
                        {
                            bLastObstacleChange = true;
                        }
                    }
                    else
                    {
                        bLastObstacleChange = true;
                    }
                    if (bLastObstacleChange)
                    {
                        // Same de-duplication as the obstacle case, but with separate water
                        // fields, so a water hit and an obstacle hit do not mask each other.
                        iJumpCount--;
                        // Gentler than the obstacle cut: 0.75 instead of 0.35, with the same 30%
                        // floor. Max 40, current 20 gives 15, which stays above the floor of 12.
                        float fMaxSpeedDone = m_oHorseEntity.m_fMaxSpeed * 0.3f;
                        if (m_oHorseEntity.m_fCurSpeed > fMaxSpeedDone)
                        {
                            m_oHorseEntity.m_fCurSpeed *= 0.75f;
                            if (m_oHorseEntity.m_fCurSpeed < fMaxSpeedDone)
                            {
                                m_oHorseEntity.m_fCurSpeed = fMaxSpeedDone;
                            }
                        }
                        //判断当前障碍名字和上一个障碍名字是否相同
                        strLastHitWaterName = other.gameObject.transform.parent.name;
                        vtLastHitWaterPos = other.gameObject.transform.parent.position;
                        fBeginWaterTime = Time.time;//记录碰撞开始时间
                    }
                }
                break;
            case 25://沙子
                {
                    if (m_bPlayer)
                    {
                        CPlayer.m_oInstance.SetCollisionForbidAddSpeed();
                    }
                    CloneToolParticleEffect.instance.SetParticleDustPos(m_oHorseEntity.m_iId, other.contacts[0].point);//设置飞扬沙尘的位置
                    bool bLastObstacleChange = false;                             //判定障碍是不是两次都碰了一个
                    if (strLastHitSandName.Equals(other.gameObject.transform.parent.name))
                    {
                        if ((Vector3.Distance(vtLastHitSandPos, other.gameObject.transform.parent.position) > 2f)
                            && (Time.time - fBeginSandTime > 0.1f))
                        {
                            bLastObstacleChange = true;
                        }
                    }
                    else
                    {
                        bLastObstacleChange = true;
                    }
                    if (bLastObstacleChange)
                    {
                        // Sand repeats the water logic with its own last-name, position and time
                        // fields. It also decrements iJumpCount and cuts speed to 0.75×, floored
                        // at 30% of max.
                        iJumpCount--;
                        float fMaxSpeedDone = m_oHorseEntity.m_fMaxSpeed * 0.3f;
                        if (m_oHorseEntity.m_fCurSpeed > fMaxSpeedDone)
                        {
                            m_oHorseEntity.m_fCurSpeed *= 0.75f;
                            if (m_oHorseEntity.m_fCurSpeed < fMaxSpeedDone)
                            {
                                m_oHorseEntity.m_fCurSpeed = fMaxSpeedDone;
                            }
                        }
                        //判断当前障碍名字和上一个障碍名字是否相同
                        strLastHitSandName = other.gameObject.transform.parent.name;
                        vtLastHitSandPos = other.gameObject.transform.parent.position;
                        fBeginSandTime = Time.time;//记录碰撞开始时间
                    }
                }
                break;
            case 26:
            case 21:
                // Layers 21 and 26 are handed to the horse-to-horse handler; m_bCollision stays
                // true until OnCollisionExit.
                m_bCollision = true;
                DealHorseCollision(transform, ref other);
                break;
        }
    }
    /// <summary>
    /// Runs every frame of a contact, but only bars (layer 19) and layers 21/26 do anything; the
    /// other cases are empty.
    /// </summary>
    public override void OnCollisionStay(Transform transform, Collision other)
    {
        switch (other.gameObject.layer)
        {
            case 11://低障碍物
            case 13://马胸
                break;
            case 18://马尾
                break;
            case 17://跳跃区域                            
                break;
            case 19://栏杆
                CollisionWithBar(transform, other);
                break;
            case 16://障碍区域
                break;
            case 15://台阶区域
                break;
            case 14://跨栏区域
                break;
            case 23://高障碍物
                break;
            case 26:
            case 21:
                // Calling this each frame lets fCollisionInnerPosFactor grow with contact time, so
                // the separation push gets stronger the longer the horses stay touching.
                DealHorseCollision(transform, ref other);
                break;
            case 24://水面
                break;
            case 25://沙子
                break;
        }
    }
    /// <summary>
    /// 处理马与马碰撞
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="other"></param>
    void DealHorseCollision(Transform transform, ref Collision other)
    {
        // The angle is unsigned (0 to 180), so headings mirrored left or right of each other give
        // the same value.
        float angle = Vector3.Angle(transform.forward, other.transform.forward);
        bool bOtherAhead = false;
        bAddSpeed = true;
        Vector3 vtDis = other.transform.position - transform.position;
        // The other horse counts as ahead when it lies in front of this horse's forward direction.
        // In that case acceleration is blocked, and only then is speed scaled by factor below.
        if (Vector3.Dot(transform.forward.normalized, vtDis.normalized) > 0)
        {
            bOtherAhead = true;
            bAddSpeed = false;
        }

        //马和马碰撞同向直线速度有限制
        if (bOtherAhead && angle > 20 && m_oHorseEntity.m_fCurSpeed > 20)
        {
            // Speed is capped at 20 only when the horse ahead is heading more than 20° away from
            // this one.
            m_oHorseEntity.m_fCurSpeed = 20;
            m_fCurSpeed = 20;
        }        
        //马和马碰撞同向和反向速度系数不同
        if (bOtherAhead)
        {
            // Misalignment is measured from the nearer of parallel or anti-parallel. At 30° and at
            // 150° the factor is 1 − 30 × 0.006 = 0.82, so speed falls by 18%.
            if (angle > 90)
            {
                factor = 1 - (180 - angle) * 0.006f;
            }
            else
            {
                factor = 1 - angle * 0.006f;
            }
            m_oHorseEntity.m_fCurSpeed *= factor;
        }
               

        // Records the start of this contact once; OnCollisionExit sets the flag back to true.
        if (bBeginTimeCollideHorse)
        {
            fBeginRotateTimeCollideHorse = Time.time;
            bBeginTimeCollideHorse = false;
        }

        // Seconds since the contact began. It is a distance in the push below and a lerp weight
        // further on. Unity's Lerp clamps the weight at 1, so after one second the lerps jump all
        // the way.
        float fCollisionInnerPosFactor = Time.time - fBeginRotateTimeCollideHorse;
        Vector3 pos = new Vector3(other.contacts[0].point.x, transform.position.y, other.contacts[0].point.z);
        // Pushes the horse straight away from the first contact point, in the x/z plane, by the
        // elapsed seconds. On the first frame the push is zero.
        pos = transform.position + (transform.position - pos).normalized * fCollisionInnerPosFactor;
        pos.y = -0.03f;
        transform.position = pos;
        transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
        if (bOtherAhead)
        {
            // Radii from an arc centre, taken before any of the moves below; they decide which
            // horse counts as inner later on.
            float fDistTmp = Quar.GetDisToCenter(transform.position.x, transform.position.z);
            float fOtherDistTmp = Quar.GetDisToCenter(other.transform.position.x, other.transform.position.z);
            float fHorseDist = Vector3.Distance(transform.position, other.transform.position);
            // |z| > 130 means the horse is on one of the arcs rather than a straight.
            if (Mathf.Abs(transform.position.z) > 130)
            {
                if (bOtherAhead && m_oHorseEntity.m_fCurSpeed > 20)
                {
                    m_oHorseEntity.m_fCurSpeed = 20;
                    m_fCurSpeed = 20;
                }
                // Side-step on an arc only when both horses run nearly parallel (under 5°), less
                // than 1.96 apart, and within 1.2 of the same radius.
                if (angle < 5 && fHorseDist < 1.4f * 2 * 0.7f && Mathf.Abs(fDistTmp - fOtherDistTmp) < 0.6f * 2)
                {
                    float x = transform.position.x;
                    float y = transform.position.z;
                    float ox = other.transform.position.x;
                    float oy = other.transform.position.z;
                    // The horse nearer the centre steps 0.6 inward and the other steps 0.6
                    // outward, and only if the target stays between radius 114.5 and 128.
                    if (fDistTmp < fOtherDistTmp)
                    {
                        Quar.InnerOffPoint(ref x, ref y, 0.6f);
                        if (Quar.GetDisToCenter(x, y) > m_fMinNearCurveDis)
                        {
                            transform.position = Vector3.Lerp(transform.position, new Vector3(x, transform.position.y, y), fCollisionInnerPosFactor);
                        }
                    }
                    else
                    {
                        Quar.OutOffPoint(ref x, ref y, 0.6f);

                        if (Quar.GetDisToCenter(x, y) < Mathf.Sqrt(m_fMaxNearCurveDis))
                        {
                            transform.position = Vector3.Lerp(transform.position, new Vector3(x, transform.position.y, y), fCollisionInnerPosFactor);
                        }
                    }
                }
            }
            else
            {
                // On a straight, close contact (within 1.2 in x and 2.24 in z) is settled by a
                // sideways step and the method returns early. That step only happens on the x > 0
                // straight.
                if (Mathf.Abs(transform.position.x - other.transform.position.x) < 0.6f * 2 * 1f)
                {
                    if (Mathf.Abs(transform.position.z - other.transform.position.z) < 1.4f * 2 * 0.8f)
                    {
                        // On the x > 0 straight, the horse further out moves outward, up to x =
                        // 129.1, and the one further in moves inward, down to fMinNearStraDis.
                        if (transform.position.x > 0)
                        {
                            if (transform.position.x > other.transform.position.x)
                            {
                                if (transform.position.x + 0.6f < 129.1f)
                                {
                                    transform.position = Vector3.Lerp(transform.position,
                                        new Vector3(transform.position.x + 0.6f, transform.position.y, transform.position.z), fCollisionInnerPosFactor);
                                }
                            }
                            else
                            {
                                if (transform.position.x - 0.6f > fMinNearStraDis)
                                {
                                    transform.position = Vector3.Lerp(transform.position,
                                        new Vector3(transform.position.x - 0.6f, transform.position.y, transform.position.z), fCollisionInnerPosFactor);
                                }
                            }

                        }
                        //往里偏
                        transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
                        return;
                    }

                }
            }

            /////////////////////////////////////////////直线上马后的处理////////////////////////////////////////////////
            if (angle > 70 && angle < 110)
            {
                if (Mathf.Abs(transform.position.z) > 130)
                {
                    float ox = 0;
                    float oz = 130;
                    if (transform.position.z < 0)
                    {
                        oz = -oz;
                    }
                    Vector3 v3 = new Vector3(transform.position.x - ox, transform.position.y, transform.position.z - oz);
                    float tempangle = Vector3.Angle(transform.forward, v3);
                    tempangle -= 90;
                    // Carries on only if this horse's heading is within 0.5° of the arc's tangent,
                    // that is, about 90° from the radial direction.
                    if (!(tempangle < 0.5f) || !(tempangle > -0.5f))
                    {
                        return;
                    }
                }
                else
                {
                    // On a straight, this horse must face within 70° of +z, or the perpendicular
                    // case is skipped.
                    if (Vector3.Angle(transform.forward, new Vector3(0, 0, 1)) > 70)
                    {
                        return;
                    }
                }
                if (Mathf.Abs(transform.position.z) > 130f)
                {
                    //让被撞者和撞上者的位置向里或外，保持一定的距离半径+0.5。
                    float x = transform.position.x;
                    float y = transform.position.z;
                    // On the outer half of the arc (radius ≥ 120) the other horse goes 1.68 toward
                    // the centre; on the inner half it goes 1.68 outward.
                    if (IsOutOrInnerCurve(transform.position.x, transform.position.z))
                    {
                        Quar.InnerOffPoint(ref x, ref y, 1.4f * 2 * 0.6f);
                    }
                    else
                    {
                        Quar.OutOffPoint(ref x, ref y, 1.4f * 2 * 0.6f);
                    }
                    other.transform.position = new Vector3(x, other.transform.position.y, y);
                }
                else
                {
                    // |x| − 112.9 > 5 means |x| > 117.9. The other horse is then placed 1.68
                    // toward the infield; otherwise it goes 1.68 toward the outside.
                    if (Mathf.Abs(transform.position.x) - (117f - 4.1f) > 5f)
                    {
                        float fOtherX = (transform.position.x > 0) ? (transform.position.x - 1.4f * 2 * 0.6f) : (transform.position.x + 1.4f * 2 * 0.6f);
                        other.transform.position = new Vector3(fOtherX, transform.position.y, transform.position.z);
                    }
                    else
                    {
                        float fOtherX = (transform.position.x > 0) ? (transform.position.x + 1.4f * 2 * 0.6f) : (transform.position.x - 1.4f * 2 * 0.6f);
                        other.transform.position = new Vector3(fOtherX, transform.position.y, transform.position.z);
                    }
                }
                other.transform.eulerAngles = transform.eulerAngles;
                //让马的速度衰减
                other.transform.eulerAngles = transform.eulerAngles;
                // The speed reset is sent through whichever controller component the other object
                // carries; if it has neither, only its pose changes.
                if (other.transform.GetComponent<CPlayer>() != null)
                {
                    other.transform.GetComponent<CPlayer>().m_objHorse.SetZeroOfSpeed();
                }
                else if (other.transform.GetComponent<AiHorse>() != null)
                {
                    other.transform.GetComponent<AiHorse>().m_objHorse.SetZeroOfSpeed();
                }
                transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
                return;
            }


            bool bOther = false;
            bool bSelf = false;

            //////////////////////////////////////////{{让双方的位置分开，以连线的方向}}////////////////////////////////
            if (bOtherAhead)
            {
                // Moves the two horses apart along this horse's heading: the one ahead forward,
                // this one back. The distance is the elapsed contact time.
                Vector3 tempV3 = transform.forward * fCollisionInnerPosFactor;
                other.transform.position = other.transform.position + tempV3;
                transform.position = transform.position - tempV3;
            }
            else
            {
                Vector3 tempV3 = (other.transform.position - transform.position).normalized;

                transform.position = transform.position + tempV3 * fCollisionInnerPosFactor;
                other.transform.position = other.transform.position - tempV3 * fCollisionInnerPosFactor;
            }

            //////////////////////////////////////////{{矫正位置防止被撞后进入不可跑区域}} //////////////////////////////
            Quar.Construct(transform, m_oRect, 2.8f, 1.4f * 2 * 0.6f);
            if (Quar.IsInside(m_oRect, new Point(other.transform.position.x, other.transform.position.z)))
            {
                bSelf = true;
            }
            else
            {
                bOther = true;
                bSelf = true;
            }

            //因碰撞或直行影响的角度变化率
            float fTurnToDire = (1 - factor) * 0.6f;

            if (bOther)//当影响到其它物体所在位置在内或外道时回正方向
            {
                // On an arc, the target yaw is the current yaw plus (angle to the radial direction
                // − 90), which turns the horse toward the tangent.
                if (Mathf.Abs(transform.position.z) > 130)
                {
                    //矫正角度（转 angle 度）
                    float ox = 0;
                    float oz = 130;//这个值避免打死
                    if (transform.position.z < 0)
                    {
                        oz = -oz;
                    }
                    Vector3 v3 = new Vector3(transform.position.x - ox, transform.position.y, transform.position.z - oz);
                    angle = Vector3.Angle(transform.forward, v3);
                    angle -= 90;
                    Quaternion r = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y + angle, transform.localEulerAngles.z);
                    transform.rotation = Quaternion.Lerp(transform.rotation, r, fTurnToDire);
                }
                else
                {
                    // On a straight, the target heading is yaw 0 when x > 0 and yaw 180 when x <
                    // 0, the same headings AutoCheckPos resets to.
                    if (transform.position.x > 0)
                    {
                        transform.rotation = Quaternion.Lerp(transform.rotation,
                            Quaternion.Euler(new Vector3(0, 0, 0)), fTurnToDire);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Lerp(transform.rotation,
                            Quaternion.Euler(new Vector3(0, 180, 0)), fTurnToDire);
                    }
                }
            }
            if (bSelf)//该马碰撞后位置处于不可跑边界上
            {
                // Distance of the sideways correction, lerped in by the elapsed contact time.
                float fTurnToPos = 0.6f;
                float temp_x = transform.position.x;
                float temp_z = transform.position.z;

                if (Mathf.Abs(transform.position.z) > 130)
                {
                    // On an arc, the horse at the smaller radius is nudged inward and the other
                    // outward, and only when IsInnerOffCurve or IsOuterOffCurve reports free
                    // space.
                    if (fDistTmp < fOtherDistTmp)
                    {
                        bRight = false;
                        if (IsInnerOffCurve(transform.position.x, transform.position.z))
                        {
                            Quar.InnerOffPoint(ref temp_x, ref temp_z, fTurnToPos);
                            transform.position = Vector3.Lerp(transform.position, new Vector3(temp_x, transform.position.y, temp_z), fCollisionInnerPosFactor);
                        }
                    }
                    else
                    {
                        bLeft = false;
                        if (IsOuterOffCurve(transform.position.x, transform.position.z))
                        {
                            Quar.OutOffPoint(ref temp_x, ref temp_z, fTurnToPos);
                            transform.position = Vector3.Lerp(transform.position, new Vector3(temp_x, transform.position.y, temp_z), fCollisionInnerPosFactor);
                        }
                    }
                }
                else
                {
                    // On a straight, the horse with the larger x moves +x and the other moves −x.
                    // Which of bLeft or bRight is cleared depends on whether this is part 1 (x > 0
                    // straight) or part 3 (x < 0 straight).
                    if (transform.position.x > other.transform.position.x)
                    {
                        //离中心更近，往内道偏
                        if (m_iPart == 1)
                        {
                            bLeft = false;
                        }
                        else if (m_iPart == 3)
                        {
                            bRight = false;
                        }

                        // A +x move is outward on the right straight and inward on the left
                        // straight, so the matching free-space check is chosen by the sign of x.
                        if ((transform.position.x > 0 && IsOuterOffRightStra(transform.position.x, transform.position.z))
                            || (transform.position.x < 0 && IsInnerOffLeftStra(transform.position.x, transform.position.z)))
                        {

                            transform.position = Vector3.Lerp(transform.position,
                                new Vector3(transform.position.x + fTurnToPos, transform.position.y, transform.position.z), fCollisionInnerPosFactor);
                            transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
                            return;
                        }
                    }
                    else if (transform.position.x < other.transform.position.x)
                    {
                        if (m_iPart == 1)
                        {
                            bRight = false;
                        }
                        else if (m_iPart == 3)
                        {
                            bLeft = false;
                        }
                        //离中心更近，往内道偏
                        if ((transform.position.x > 0 && IsInnerOffRightStra(transform.position.x, transform.position.z))
                            || (transform.position.x < 0 && IsOuterOffLeftStra(transform.position.x, transform.position.z)))
                        {
                            transform.position = Vector3.Lerp(transform.position,
                                new Vector3(transform.position.x - fTurnToPos, transform.position.y, transform.position.z), fCollisionInnerPosFactor);
                            transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);

                            return;
                        }
                    }
                }
            }
            // Every exit path pins the height at −0.03, so the pushes above cannot lift or sink
            // the horse.
            transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
        }
    }

    /// <summary>
    /// Runs on bar contact, on the first frame and every frame after. It caps speed, applies the
    /// misalignment factor once per contact, then turns the horse toward the bar's direction (or
    /// its reverse) and slides it 1.2 away from the bar.
    /// </summary>
    void CollisionWithBar(Transform transform, Collision other)
    {
        //标记
        float tx = transform.position.x;
        float ty = transform.position.z;
        float fAngle = Vector3.Angle(other.transform.forward, transform.forward);
        Quaternion qtDire = Quaternion.Euler(other.transform.eulerAngles);
        // Every bar contact caps speed at 20, and at 18 when the horse meets the bar at an angle
        // between 10° and 170°.
        if (m_oHorseEntity.m_fCurSpeed > 20)
        {
            m_oHorseEntity.m_fCurSpeed = 20;
        }
        if (fAngle > 10 && fAngle < 170 && m_oHorseEntity.m_fCurSpeed > 18)
        {
            //同方向与反方向速度有限制                
            m_oHorseEntity.m_fCurSpeed = 18;
            m_fCurSpeed = 18;
        }
        // Same factor formula as horse contact, for example 0.82 at 30° or 150°. Because of
        // bEnterCollision below it is applied to speed only once per contact.
        if (fAngle > 90)
        {
            factor = 1 - (180 - fAngle) * 0.006f;
        }
        else
        {
            factor = 1 - fAngle * 0.006f;
        }

        if (bEnterCollision)
        {
            m_oHorseEntity.m_fCurSpeed *= factor;
            bEnterCollision = false;
        }

        float fTurnAngle = 0;                                 //x轴上的角度方向
        Vector3 vtCollisionAngle = new Vector3();             //转向的欧拉角

        // Bar yaw offset by ±90°, depending on whether the yaw is above 270.
        if (other.transform.localEulerAngles.y > 270)
        {
            fTurnAngle = other.transform.localEulerAngles.y - 90;
        }
        else
        {
            fTurnAngle = other.transform.localEulerAngles.y + 90;
        }

        // The timer starts on the first frame of a bar contact and keeps running until
        // OnCollisionExit.
        if (bBeginTime)
        {
            fBeginRotateTime = Time.time;//记录碰撞时物体开始转动时的时间
            bBeginTime = false;
        }
        // Turn weight for each call. With factor 0.82, each frame moves 0.108 of the way toward
        // the target rotation.
        m_fCollisionInnerAngleFactor = (1 - factor) * 0.6f;
        // Elapsed contact seconds, used as the lerp weight for the 1.2 slide; Lerp clamps it at 1,
        // so the full slide arrives after one second.
        m_fCollisionInnerPosFactor = Time.time - fBeginRotateTime;

        // Between the arcs, the bar is identified by its GameObject name. Each of the four names
        // sets a fixed ±1.2 x slide and one of the collide-side flags, chosen by whether the horse
        // runs along the bar (≤ 90°) or against it.
        if (transform.position.z <= 130 && transform.position.z >= -130)//在圆环两个弧之间
        {
            // When running against the bar, the target heading is yaw 180 for the "Right" bars and
            // yaw 0 for the "Left" bars, instead of the bar's own rotation.
            if (other.gameObject.name.Equals("CubeRight1"))
            {
                if (fAngle <= 90)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                          m_fCollisionInnerAngleFactor);
                    m_bLeftCollide = true;

                }
                else
                {
                    qtDire = Quaternion.Euler(new Vector3(0, 180, 0));
                    transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                        m_fCollisionInnerAngleFactor);
                    m_bRightCollide = true;
                }

                //往反方向走
                transform.position = Vector3.Lerp(transform.position,
                    new Vector3(tx + 1.2f, transform.position.y,
                    transform.position.z), m_fCollisionInnerPosFactor);

            }
            else if (other.gameObject.name.Equals("CubeRight2"))
            {
                if (fAngle <= 90)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                         m_fCollisionInnerAngleFactor);
                    m_bRightCollide = true;
                }
                else
                {
                    qtDire = Quaternion.Euler(new Vector3(0, 180, 0));
                    transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                         m_fCollisionInnerAngleFactor);
                    m_bLeftCollide = true;
                }
                transform.position = Vector3.Lerp(transform.position, new Vector3(tx - 1.2f, transform.position.y, ty),
                 m_fCollisionInnerPosFactor);

            }
            else if (other.gameObject.name.Equals("CubeLeft1"))
            {
                if (fAngle <= 90)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                         m_fCollisionInnerAngleFactor);
                    m_bRightCollide = true;
                }
                else
                {
                    qtDire = Quaternion.Euler(new Vector3(0, 0, 0));
                    transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                         m_fCollisionInnerAngleFactor);
                    m_bLeftCollide = true;
                }
                transform.position = Vector3.Lerp(transform.position, new Vector3(tx - 1.2f, transform.position.y, ty),
                  m_fCollisionInnerPosFactor);

            }
            else if (other.gameObject.name.Equals("CubeLeft2"))
            {
                if (fAngle <= 90)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                         m_fCollisionInnerAngleFactor);
                    m_bLeftCollide = true;
                }
                else
                {
                    qtDire = Quaternion.Euler(new Vector3(0, 0, 0));
                    transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                        m_fCollisionInnerAngleFactor);
                    m_bRightCollide = true;
                }
                transform.position = Vector3.Lerp(transform.position, new Vector3(tx + 1.2f, transform.position.y, ty),
               m_fCollisionInnerPosFactor);
            }
            transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
            return;
        }
        //往里偏曲线
        if (IsOutOrInnerCurve(transform.position.x, transform.position.z))
        {
            // Running along the bar turns the horse toward the bar's rotation. Running against it
            // turns toward the bar's yaw reversed. In both cases the horse slides 1.2 toward the
            // centre, because it is on the outer half of the arc.
            if (fAngle <= 90)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                        m_fCollisionInnerAngleFactor);
                Quar.InnerOffPoint(ref tx, ref ty, 1.2f);
                transform.position = Vector3.Lerp(transform.position, new Vector3(tx, transform.position.y, ty),
                m_fCollisionInnerPosFactor);
                m_bRightCollide = true;
            }
            else
            {
                // Reverses the bar's yaw: 30 becomes 210 and 200 becomes 20.
                fTurnAngle = (other.transform.localEulerAngles.y > 180)
                    ? (other.transform.localEulerAngles.y - 180)
                    : (other.transform.localEulerAngles.y + 180);
                vtCollisionAngle = new Vector3(other.transform.localEulerAngles.x, fTurnAngle,
                    other.transform.localEulerAngles.z);
                qtDire = Quaternion.Euler(vtCollisionAngle);
                transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                     m_fCollisionInnerAngleFactor);

                Quar.InnerOffPoint(ref tx, ref ty, 1.2f);
                transform.position = Vector3.Lerp(transform.position, new Vector3(tx, transform.position.y, ty),
                    m_fCollisionInnerPosFactor);
                m_bLeftCollide = true;
            }
        }
        else//往外偏
        {
            // On the inner half of the arc (radius < 120) the slide goes 1.2 outward, and the
            // collide-side flags swap compared with the outer half.
            if (fAngle <= 90)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                        m_fCollisionInnerAngleFactor);
                Quar.OutOffPoint(ref tx, ref ty, 1.2f);
                transform.position = Vector3.Lerp(transform.position, new Vector3(tx, transform.position.y, ty), m_fCollisionInnerPosFactor);
                m_bLeftCollide = true;
            }
            else
            {
                fTurnAngle = (other.transform.localEulerAngles.y > 180)
                     ? (other.transform.localEulerAngles.y - 180)
                     : (other.transform.localEulerAngles.y + 180);
                vtCollisionAngle = new Vector3(other.transform.localEulerAngles.x, fTurnAngle,
                other.transform.localEulerAngles.z);
                qtDire = Quaternion.Euler(vtCollisionAngle);
                transform.rotation = Quaternion.Lerp(transform.rotation, qtDire,
                    m_fCollisionInnerAngleFactor);
                Quar.OutOffPoint(ref tx, ref ty, 1.2f);
                transform.position = Vector3.Lerp(transform.position, new Vector3(tx, transform.position.y, ty),
                m_fCollisionInnerPosFactor);
                m_bRightCollide = true;
            }
        }

        transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
    }
    /// <summary>
    /// 根据位置判断往里偏预判断
    /// </summary>
    /// <param name="transform"></param>
    void AutoToInnerOff(Transform transform)
    {
        // The arc handler runs when |z| > 130 and the straight handler otherwise. Each one
        // re-checks the region and does nothing outside its own.
        if (transform.position.z > 130 || transform.position.z < (-130))
        {
            AutoToInnerOffCurve(transform);//前一个为中段圆弧
        }
        else
        {
            AutoToInnerOffStra(transform);//下面是直线段                
        }
    }
    /// <summary>
    /// 直线是否往外偏
    /// </summary>
    /// <param name="transform"></param>
    /// <returns></returns>
    bool IsOuterOffStra(Transform transform)
    {
        // The sign of x selects the straight, right (x > 0) or left, and each straight has its own
        // free-space test.
        if (transform.position.x > 0)
        {
            return IsOuterOffRightStra(transform.position.x, transform.position.z);
        }
        else
        {
            return IsOuterOffLeftStra(transform.position.x, transform.position.z);
        }
    }
    /// <summary>
    /// Mirror of IsOuterOffStra for the inward direction.
    /// </summary>
    bool IsInnerOffStra(Transform transform)
    {
        if (transform.position.x > 0)
        {
            return IsInnerOffRightStra(transform.position.x, transform.position.z);
        }
        else
        {
            return IsInnerOffLeftStra(transform.position.x, transform.position.z);
        }
    }
    /// <summary>
    /// 碰撞马之间的处理
    /// </summary>
    /// <param name="transform"></param>
    /// <returns></returns>
    bool DealStraCollision(Transform transform)
    {
        // Looks for the nearest horse blocking ahead on a straight. It matches that horse's speed,
        // then steps sideways by up to 1.2 per frame toward a free lane. Returns true while a step
        // is being made and false on arcs or when nothing blocks.
        if (Mathf.Abs(transform.position.z) > 130)
        {
            return false;
        }
        int outHorseId = -1;
        float minDistHorse = 65535;                                         //马距离纠结来用最前一个
        // A blocker must be within 1.68 in x and between 0 and 11.2 ahead in +z; the closest one
        // found wins.
        for (int i = 0; i < CommonData.m_iHorseCount; i++)
        {
            if (i == m_oHorseEntity.m_iId)
            {
                continue;
            }
            if (Mathf.Abs(transform.position.x - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x) < 1.4f * 2f * 0.6f)
            {
                float fDist = GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z - transform.position.z;
                if (fDist < 1.4f * 2 * 4 && fDist > 0 && fDist < minDistHorse)
                {
                    minDistHorse = fDist;
                    outHorseId = i;
                }
            }
        }
        if (outHorseId == -1)
        {
            return false;
        }
        // After this, own speed is no higher than the blocker's, so the speed difference used
        // below is zero or negative.
        if (m_fCurSpeed > GameLogic.instance.m_InstanHorse.m_arrHorse[outHorseId].m_fCurSpeed)
        {
            m_fCurSpeed = GameLogic.instance.m_InstanHorse.m_arrHorse[outHorseId].m_fCurSpeed;//为了使得能够有更好的阻隔减速
            m_oHorseEntity.m_fCurSpeed = m_fCurSpeed;//避免后侧马穿透前侧
        }
        // A stalled horse gets a speed boost first, so the gap formula below has a speed to work
        // with.
        if (m_fCurSpeed < 0.1f)
        {
            IncreaseSpeed();
        }
        // Relative-closing rate: 1.2 divided by the time to close the gap beyond 2.8 at the speed
        // difference. With a gap of 2.0 and a difference of −2, this is 1.2 / ((−0.8) / (−2)) =
        // 3.0.
        float fValue = 1.2f / ((Mathf.Abs(GameLogic.instance.m_InstanHorse.m_arrHorsePos[outHorseId].position.z - transform.position.z) - 1.4f * 2) / (m_fCurSpeed - GameLogic.instance.m_InstanHorse.m_arrHorse[outHorseId].m_fCurSpeed));
        // Results that are NaN, infinite-derived zero, negative or ≤ 0.1 keep the previous
        // collDamping.
        collDamping = (fValue > 0.1) ? fValue : collDamping;
        //避让措施
        if (m_euToDire == ENUM_AI_OFF_DIREC.enum_default)
        {
            // With no committed direction, the inner lane is tried first, then the outer one. The
            // first free side is latched into m_euToDire, so later calls keep steering the same
            // way.
            if (transform.position.x > 0)
            {
                if (IsInnerOffRightStra(transform.position.x, transform.position.z))
                {
                    transform.position = Vector3.Lerp(transform.position,
                                new Vector3(transform.position.x - 1.2f, transform.position.y, transform.position.z),
                                collDamping * Time.deltaTime);
                    m_euToDire = ENUM_AI_OFF_DIREC.enum_ai_to_Inner;
                    return true;
                }
                else if (IsOuterOffRightStra(transform.position.x, transform.position.z))
                {
                    transform.position = Vector3.Lerp(transform.position,
                             new Vector3(transform.position.x + 1.2f, transform.position.y, transform.position.z),
                             collDamping * Time.deltaTime);
                    m_euToDire = ENUM_AI_OFF_DIREC.enum_ai_to_outer;
                    return true;
                }
            }
            else
            {
                if (IsInnerOffLeftStra(transform.position.x, transform.position.z))
                {
                    transform.position = Vector3.Lerp(transform.position,
                                new Vector3(transform.position.x + 1.2f, transform.position.y, transform.position.z),
                                collDamping * Time.deltaTime);
                    m_euToDire = ENUM_AI_OFF_DIREC.enum_ai_to_Inner;
                    return true;
                }
                else if (IsOuterOffLeftStra(transform.position.x, transform.position.z))
                {
                    transform.position = Vector3.Lerp(transform.position,
                             new Vector3(transform.position.x - 1.2f, transform.position.y, transform.position.z),
                             collDamping * Time.deltaTime);
                    m_euToDire = ENUM_AI_OFF_DIREC.enum_ai_to_outer;
                    return true;
                }
            }
        }
        else if (m_euToDire == ENUM_AI_OFF_DIREC.enum_ai_to_Inner)
        {
            // Once committed inward, the horse keeps moving only while the inner side stays free.
            // If it is blocked, the method returns false without switching to the outer side, and
            // m_euToDire is not reset here.
            if (transform.position.x > 0)
            {
                if (IsInnerOffRightStra(transform.position.x, transform.position.z))
                {
                    transform.position = Vector3.Lerp(transform.position,
                                new Vector3(transform.position.x - 1.2f, transform.position.y, transform.position.z),
                                collDamping * Time.deltaTime);
                    return true;
                }
            }
            else
            {
                if (IsInnerOffLeftStra(transform.position.x, transform.position.z))
                {
                    transform.position = Vector3.Lerp(transform.position,
                                new Vector3(transform.position.x + 1.2f, transform.position.y, transform.position.z),
                                collDamping * Time.deltaTime);
                    return true;
                }
            }

        }
        else if (m_euToDire == ENUM_AI_OFF_DIREC.enum_ai_to_outer)
        {
            if (transform.position.x > 0)
            {
                if (IsOuterOffRightStra(transform.position.x, transform.position.z))
                {
                    transform.position = Vector3.Lerp(transform.position,
                             new Vector3(transform.position.x + 1.2f, transform.position.y, transform.position.z),
                             collDamping * Time.deltaTime);
                    return true;
                }
            }
            else
            {
                if (IsOuterOffLeftStra(transform.position.x, transform.position.z))
                {
                    transform.position = Vector3.Lerp(transform.position,
                             new Vector3(transform.position.x - 1.2f, transform.position.y, transform.position.z),
                             collDamping * Time.deltaTime);
                    return true;
                }
            }
        }
        // Reached when the latched side is blocked, or when neither side is free for the default
        // case.
        return false;
    }
    /// <summary>
    /// Pulls the horse toward a point 1.2 further in on the arc, at a rate of damping × deltaTime.
    /// Note that the target height is 0.
    /// </summary>
    void AutoToInnerOffCurve(Transform transform)
    {
        if (transform.position.z > 130 || transform.position.z < (-130))
        {
            if (IsInnerOffCurve(transform.position.x, transform.position.z))
            {
                //往内偏
                float x = transform.position.x;
                float y = transform.position.z;
                Quar.InnerOffPoint(ref x, ref y, 1.2f);
                // Because the lerp weight scales with deltaTime, the drift per second stays about
                // the same at any frame rate, as long as the weight stays well under 1.
                transform.position = Vector3.Lerp(transform.position, new Vector3(x, 0, y), damping * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// Straight-only counterpart. Inward is −x on the right straight and +x on the left, matching
    /// the inner checks it calls.
    /// </summary>
    void AutoToInnerOffStra(Transform transform)
    {
        if (transform.position.z > 130 || transform.position.z < (-130))
        {
            return;
        }
        if (transform.position.x > 0)
        {
            if (IsInnerOffRightStra(transform.position.x, transform.position.z))
            {
                //往内偏
                transform.position = Vector3.Lerp(transform.position,
                    new Vector3(transform.position.x - 1.2f, transform.position.y, transform.position.z), damping * Time.deltaTime);
            }
        }
        else
        {
            if (IsInnerOffLeftStra(transform.position.x, transform.position.z))
            {
                //往内偏
                transform.position = Vector3.Lerp(transform.position,
                    new Vector3(transform.position.x + 1.2f, transform.position.y, transform.position.z), damping * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// 右边直线往外撞的时候直线边界
    /// </summary>
    /// <param name="x">马的所在位置</param>
    /// <param name="z">马的所在位置</param>
    /// <returns></returns>
    bool IsOuterOffRightStra(float x, float z)
    {
        // Only the right straight counts. The move is refused if the horse's outer edge after a
        // 1.68 step would pass x = 129.1.
        if (x < 0 || z > 130 || z < -130)
        {
            return false;
        }
        //马身体最外侧距离直线边界过近
        if (x + 1.4f * 2 * 0.6f > 129.1f)
        {
            return false;
        }
        // The 0.2 shift narrows the test strip slightly. A horse blocks if it sits 0 to 1.68
        // outward of the shifted x.
        x += 0.2f;//缩小范围
        // The window runs from 2.8 behind to 5.6 ahead in +z, the running direction on this
        // straight; AutoCheckPos resets the heading here to yaw 0.
        float sz = (z + 1.4f * 4);
        float ez = (z - 1.4f * 2);
        for (int i = CommonData.m_AiCount; i >= 0; i--)
        {
            if (i == m_oHorseEntity.m_iId)
            {
                continue;
            }
            // Scans horse indices from CommonData.m_AiCount down to 0, skipping this horse's own
            // id.
            if (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - x > 0
                && GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - x < 1.4f * 2 * 0.6f
                && GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z > ez
                && GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z < sz
                )
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Mirror of IsOuterOffRightStra toward smaller x. It refuses once x − 1.68 reaches
    /// fMinNearStraDis.
    /// </summary>
    bool IsInnerOffRightStra(float x, float z)
    {
        if (Mathf.Abs(z) > 130)
        {
            return false;
        }
        // Unlike the outer test, there is no x < 0 guard here; fMinNearStraDis alone bounds the
        // inward step.
        if (x - 1.4f * 2 * 0.6f <= fMinNearStraDis)
        {
            return false;
        }
        x -= 0.2f;//缩小范围
        float sz = (z + 1.4f * 4);
        float ez = (z - 1.4f * 2);
        for (int i = CommonData.m_AiCount; i >= 0; i--)
        {
            if (i == m_oHorseEntity.m_iId)
            {
                continue;
            }
            if (x - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x > 0
                && x - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x < 1.4f * 2 * 0.6f
                && GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z < sz
                && GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z > ez
                )
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// On the left straight the inside is larger x. The step is refused when x + 1.68 passes
    /// −fMinNearStraDis.
    /// </summary>
    bool IsInnerOffLeftStra(float x, float z)
    {
        if (Mathf.Abs(z) > 130)
        {
            return false;
        }
        if (x + 1.4f * 2 * 0.6f > -fMinNearStraDis)
        {
            return false;
        }
        x += 0.2f;//缩小范围
        // Here sz and ez are swapped relative to the right straight. The window spans z − 5.6 to z
        // + 2.8, because horses on this straight face yaw 180 (toward −z).
        float sz = (z - 1.4f * 4);
        float ez = (z + 1.4f * 2);
        for (int i = CommonData.m_AiCount; i >= 0; i--)
        {
            if (i == m_oHorseEntity.m_iId)
            {
                continue;
            }
            if (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - x > 0
                && GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - x < 1.4f * 2 * 0.6f
                && GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z > sz
                && GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z < ez
                )
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Outer test for the left straight: the step is refused if x − 1.68 would go below −129.1.
    /// </summary>
    bool IsOuterOffLeftStra(float x, float z)
    {
        if (x > 0 || Mathf.Abs(z) > 130)
        {
            return false;
        }
        // Same test-strip logic as the others, shifted 0.2 toward −x and checking 0 to 1.68
        // further outward.
        if (x - 1.4f * 2 * 0.6f < -129.1f)
        {
            return false;
        }
        x -= 0.2f;//缩小范围

        float sz = (z - 1.4f * 4);
        float ez = (z + 1.4f * 2);
        for (int i = CommonData.m_AiCount; i >= 0; i--)
        {
            if (i == m_oHorseEntity.m_iId)
            {
                continue;
            }
            if (x - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x > 0
                && x - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x < 1.4f * 2 * 0.6f
                && GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z < ez
                && GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z > sz
                )
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Decides whether an inward lane change on an arc is free. It checks this horse's radius
    /// against the inner limit, then finds the closest horse at a smaller radius and applies a
    /// distance threshold that depends on how near that horse's radius is.
    /// </summary>
    bool IsInnerOffCurve(float px, float pz)
    {
        if (Mathf.Abs(pz) <= 130)
        {
            return false;
        }
        float ox = 0;
        float oz = 130;//这个值避免打死
        if (pz < 0)
        {
            oz = -oz;
        }
        // Radius minus a 1.68 body margin, compared with the plain radius 114.5. A horse at radius
        // 116 gives 114.32, so it is already in the innermost lane.
        float fPointDistance = Mathf.Sqrt((px - ox) * (px - ox) + (pz - oz) * (pz - oz)) - 1.4f * 2 * 0.6f;

        //马加上直径后距离圆心的距离过近则它已经是最里面一圈了
        if (fPointDistance <= m_fMinNearCurveDis)
        {
            return false;
        }

        float fDistance = 0;
        float fMinDistance = 0;
        float vehicleDist = 65535;
        float nearestCenterDist = 65535;

        // From here on, radius values are squared, for the candidate and for the other horses
        // alike.
        fPointDistance = (px - ox) * (px - ox) + (pz - oz) * (pz - oz);
        for (int i = CommonData.m_AiCount; i >= 0; i--)
        {
            if (i == m_oHorseEntity.m_iId)
            {
                continue;
            }
            fDistance = (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - ox) * (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - ox)
                      + (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z - oz) * (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z - oz);
            // Only horses nearer the centre are considered. Among them the one closest to this
            // horse, by squared distance, is kept together with its squared radius.
            if (fDistance < fPointDistance)
            {
                fMinDistance = (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - px) * (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - px)
                        + (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z - pz) * (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z - pz);
                if (vehicleDist > fMinDistance)
                {
                    vehicleDist = fMinDistance;
                    nearestCenterDist = fDistance;
                }
            }
        }
        // If that horse's squared radius is within 1.68² = 2.8224 of this one's, it blocks at
        // squared distance < 138.29758; otherwise it blocks only at < 19.7568. With no horse
        // inside, nearestCenterDist stays 65535, the first branch is taken, and 65535 is not <
        // 138.29758, so the result is true.
        if (fPointDistance - nearestCenterDist < 1.4f * 2 * 0.6f * 1.4f * 2 * 0.6f)
        {
            //认为已经压线了不能真正意义上跨下一个了
            if (vehicleDist < 138.29758f)
            {
                return false;
            }
        }
        else if (vehicleDist < 19.7568f)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Outward counterpart of IsInnerOffCurve. The radius limit is squared here: the move is
    /// refused at 128² = 16384 or beyond.
    /// </summary>
    bool IsOuterOffCurve(float px, float pz)
    {
        if (Mathf.Abs(pz) <= 130)
        {
            return false;
        }
        float ox = 0;
        float oz = 130;//这个值避免打死
        if (pz < 0)
        {
            oz = -oz;
        }
        // No body margin is subtracted here, unlike the inner test.
        float fPointDistance = (px - ox) * (px - ox) + (pz - oz) * (pz - oz);
        if (fPointDistance >= m_fMaxNearCurveDis)
        {
            return false;
        }

        float fDistance = 0;
        float fMinDistance = 0;
        float vehicleDist = 65535;
        float nearestCenterDist = 65535;
        for (int i = CommonData.m_AiCount; i >= 0; i--)
        {
            if (i == m_oHorseEntity.m_iId)
            {
                continue;
            }
            fDistance = (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - ox) * (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - ox)
                      + (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z - oz) * (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z - oz);
            // Only horses further from the centre are considered, and the one nearest to this
            // horse is kept.
            if (fDistance > fPointDistance)
            {
                fMinDistance = (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - px) * (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - px)
                        + (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z - pz) * (GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z - pz);
                if (fMinDistance < vehicleDist)
                {
                    vehicleDist = fMinDistance;
                    nearestCenterDist = fDistance;
                }
            }
        }
        // Same two thresholds as the inner test, with the radial gap taken outward. With no horse
        // outside, 65535 − r² is well above 2.8224, and 65535 is not < 19.7568, so the result is
        // true.
        if (nearestCenterDist - fPointDistance < 1.4f * 2 * 0.6f * 1.4f * 2 * 0.6f)
        {
            //认为已经压线了不能真正意义上跨下一个了
            if (vehicleDist < 138.29758f)
            {
                return false;
            }
        }
        else if (vehicleDist < 19.7568f)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Public entry for lane checks: the arc test when |z| &gt; 130, otherwise the straight test
    /// chosen by the sign of x.
    /// </summary>
    public bool IsToOuter(Transform transform)
    {
        if (Mathf.Abs(transform.position.z) > 130)
        {
            return IsOuterOffCurve(transform.position.x, transform.position.z);
        }
        return IsOuterOffStra(transform);
    }
    public bool IsToInner(Transform transform)
    {
        if (Mathf.Abs(transform.position.z) > 130)
        {
            return IsInnerOffCurve(transform.position.x, transform.position.z);
        }
        return IsInnerOffStra(transform);
    }
    /// <summary>
    /// Uses m_iPart rather than the coordinates to pick the region. Parts 1 and 3 are the x &gt; 0
    /// and x &lt; 0 straights and parts 2 and 4 the arcs. Any other part value returns true.
    /// </summary>
    public override bool IsInnerBoundOfField(float px, float pz)
    {
        switch (m_iPart)
        {
            case 1://part1
                // Part 1 keeps a 2.18 margin from fMinNearStraDis, while part 3 uses 1.68. The two
                // straights are therefore not exact mirrors.
                if (px - 2.18f <= fMinNearStraDis)
                {
                    return false;
                }
                break;
            case 2://part2
            case 4://part4
                float ox = 0;
                float oz = 130;//这个值避免打死
                if (pz < 0)
                {
                    oz = -oz;
                }
                // Plain radius minus 2.18, compared with 114.5: radius 116.5 gives 114.32, which
                // is out of bounds.
                float fPointDistance = Mathf.Sqrt((px - ox) * (px - ox) + (pz - oz) * (pz - oz)) - 2.18f;
                if (fPointDistance <= m_fMinNearCurveDis)
                {
                    return false;
                }
                break;
            case 3://part3                
                if (px + 1.4f * 2 * 0.6f > -fMinNearStraDis)
                {
                    return false;
                }
                break;
        }
        return true;
    }
    /// <summary>
    /// Outer-edge check for each part. The straights use ±127.1 with a 1.68 margin; the arcs use
    /// the squared radius 127² = 16129.
    /// </summary>
    public override bool IsOuterBoundOfField(float px, float pz)
    {
        switch (m_iPart)
        {
            case 1://part1
                // A horse at x = 125.5 fails: 125.5 + 1.68 = 127.18 > 127.1.
                if (px + 1.4f * 2 * 0.6f > 127.1f)
                {
                    return false;
                }
                break;
            case 3://part3                
                if (px - 1.4f * 2 * 0.6f < -127.1f)
                {
                    return false;
                }
                break;
            case 2://part2
            case 4://part4
                float ox = 0;
                float oz = 130;//这个值避免打死
                if (pz < 0)
                {
                    oz = -oz;
                }
                // Squared radius from the arc centre picked by the sign of pz. It is compared with
                // no margin for the horse's body.
                float fPointDistance = (px - ox) * (px - ox) + (pz - oz) * (pz - oz);
                if (fPointDistance >= m_fOuterBoundCurve)
                {
                    return false;
                }
                break;
        }
        return true;
    }
    /// <summary>
    /// 这次的名字和上两次都不相同，则返回true
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    bool IsAgainChange(string name)//被调用的前提:障碍不等于空
    {
        // Two-slot ring of recent names. Starting from [A, null] at index 0: B fills slot 1 and
        // returns true; A again matches slot 0 and returns false; C overwrites slot 0 and returns
        // true. An empty current slot is filled without moving the index.
        if (m_arrStrCollision[m_strIndex] == null)
        {
            m_arrStrCollision[m_strIndex] = name;
        }
        else
        {
            // A name matching either stored slot returns false, so switching back and forth
            // between two obstacles is not counted as a change.
            if (m_arrStrCollision[m_strIndex].Equals(name))
            {
                return false;
            }
            //如果引用的指向的对象等于为空，你再访问对象的实例方法、属性就是会报出异常
            if (m_arrStrCollision[(m_strIndex + 1) % 2] != null && m_arrStrCollision[(m_strIndex + 1) % 2].Equals(name))
            {
                return false;
            }
            //记得改变，在这儿改变；影响着下一次判定的情况
            m_strIndex = (m_strIndex + 1) % 2;
            // The index moves before the write, so the new name replaces the older of the two.
            m_arrStrCollision[m_strIndex] = name;
        }
        return true;
    }
    public override float GetHorseRunLength(Vector3 pos)
    {
        // Updates m_iPart from the position. The switch below depends on it.
        GetCurPart(pos);

        // Each completed lap adds 1200. The lap length is built from four 130-long half-straights
        // and two arcs worth halfCircleLength each: 4 × 130 + 2 × 340 = 1200.
        m_fTotalRunLength = 1200 * m_iLapCount;
        curLapLength = 0;
        switch (m_iPart)
        {
            case 1:
                // The stretch before the start line on part 1 counts as zero distance until the
                // checkpoint logic treats the run as normal.
                if (m_oCheckLapCount.IsNotNormalRunInPart1() && pos.z > -93f)                                                     //跑起点前直线段
                {
                    m_fTotalRunLength = 0;
                    return m_fTotalRunLength;
                }
                // The part 1 straight runs from z = −130 to 130 and counts from 0 to 260. For
                // example, z = 50 gives 180.
                if (pos.z > 0)
                {
                    curLapLength = pos.z + 130;
                }
                else
                {
                    // z = −50 gives 80. When the checkpoint says a lap has been added, the 1200
                    // for the finished lap is added here, because m_iLapCount has not yet been
                    // raised for it.
                    curLapLength = 130 - Mathf.Abs(pos.z);
                    //第二部分开始已经加过了，所以当pos.z大于0的时候则不需要加了
                    if (m_oCheckLapCount.IsAddLap())
                    {
                        curLapLength += 1200;
                    }
                }
                break;
            case 2:
                //已经跑完了至少第一段直线
                if (m_oCheckLapCount.IsAddPart1())
                {                    
                    // Without the part 1 checkpoint, a horse on this arc counts as zero distance.
                    vtFromArcCenter.x = pos.x;
                    vtFromArcCenter.y = pos.z - 130;
                    vtBoundary.x = 1;
                    vtBoundary.y = 0;
                    // The arc angle from +x around (0, 130) is scaled to 340 per 180°. At (0, 250)
                    // the angle is 90°, giving 170 + 260 = 430.
                    curLapLength = (halfCircleLength * (Vector2.Angle(vtFromArcCenter.normalized, vtBoundary) / 180.0f));
                    curLapLength += 130 + 130;
                }
                else
                {
                    m_fTotalRunLength = 0;
                    return m_fTotalRunLength;
                }
                break;
            case 3:
                if (m_oCheckLapCount.IsAddPart2())
                {
                    //part3应该加+130
                    if (pos.z < 0)
                    {
                        // Distance along the left straight, which runs toward −z: z = 130 gives 0
                        // and z = −50 gives 180. With 260 + 340 added, z = −50 totals 780.
                        curLapLength = Mathf.Abs(pos.z) + 130;
                    }
                    else
                    {
                        curLapLength = 130 - pos.z;
                    }
                    curLapLength += 130 + 130 + halfCircleLength;
                }
                else
                {
                    m_fTotalRunLength = 0;
                    return m_fTotalRunLength;
                }
                break;
            case 4:
                if (m_oCheckLapCount.IsAddPart3())
                {
                    // Same angle method on the lower arc, measured from −x around (0, −130).
                    vtFromArcCenter.x = pos.x;
                    vtFromArcCenter.y = pos.z + 130;
                    vtBoundary.x = -1;
                    vtBoundary.y = 0;
                    // At (0, −250) the angle is 90°, so 170 + 520 + 340 = 1030.
                    curLapLength = halfCircleLength * (Vector2.Angle(vtFromArcCenter.normalized, vtBoundary.normalized)/ 180.0f);
                    curLapLength += 130 + 130 + 130 + 130 + halfCircleLength;
                }
                else
                {
                    m_fTotalRunLength = 0;
                    return m_fTotalRunLength;
                }
                break;
        }

        // The lap distance is cut to a whole number before the fixed −37 offset. For example, lap
        // 0 and z = 50 on part 1 gives 180 − 37 = 143.
        m_fTotalRunLength = m_fTotalRunLength + (int)curLapLength - 37;
        return m_fTotalRunLength;
    }
    /// <summary>
    /// 判断在中心线那条弧上，往外走1（外圈半径差为14.0f）
    /// </summary>
    /// <param name="x"></param>
    /// <param name="z"></param>
    /// <returns></returns>
    bool IsOutOrInnerCurve(float x, float z)
    {
        // The arc centre is chosen by the sign of z alone. Callers use this only when |z| > 130.
        float centDist = 0;
        if (z > 0)
        {
            centDist = x * x + (z - 130) * (z - 130);
        }
        else
        {
            centDist = x * x + (z + 130) * (z + 130);
        }
        // Inside radius 120 (squared 14400) counts as the inner half and returns false; on or
        // beyond it counts as the outer half and returns true.
        if (centDist < m_fMidDistFlag)
        {
            return false;
        }
        return true;

    }
    public override void AutoCheckPos(Transform transform)
    {
        // On a straight, a horse outside the x band from 111.9 to 130.1 is snapped to x = ±122. It
        // gets the straight's heading (yaw 0 on the right, 180 on the left) and stops dead.
        if ((transform.position.z > 130 || transform.position.z < -130) == false)
        {
            if (transform.position.x > 0)
            {
                if (transform.position.x < 111.9f || transform.position.x > 130.1f)
                {
                    transform.position = new Vector3(122f, transform.position.y, transform.position.z);
                    transform.localEulerAngles = Vector3.zero;
                    m_fCurSpeed = 0f;
                    m_oHorseEntity.m_fCurSpeed = m_fCurSpeed;
                }
            }
            else
            {
                if (transform.position.x > -111.9f || transform.position.x < -130.1f)
                {
                    transform.position = new Vector3(-122f, transform.position.y, transform.position.z);
                    transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                    m_fCurSpeed = 0f;
                    m_oHorseEntity.m_fCurSpeed = m_fCurSpeed;
                }
            }
            return;
        }
        //和圆心的距离
        float dist = 0;
        //圆心
        float iz = 0;
        // The arc centre is (0, 130) for positive z and (0, −130) otherwise, matching the other
        // arc tests.
        if (transform.position.z > 0)
        {
            iz = 130;
        }
        else
        {
            iz = -130;
        }

        dist = transform.position.x * transform.position.x + (transform.position.z - iz) * (transform.position.z - iz);
        float posX = transform.position.x;
        float posZ = transform.position.z;

        // Inside radius 106 (squared 11236), the horse is moved outward 14 with Quar.OutOffPoint,
        // stopped and re-aimed. A radius of 100 (10000) triggers this.
        if (dist < m_fInnerDistFlag)
        {
            //往外坐标旋转得到的新坐标
            Quar.OutOffPoint(ref posX, ref posZ, 14f);
            transform.position = new Vector3(posX, transform.position.y, posZ);
            m_fCurSpeed = 0f;
            m_oHorseEntity.m_fCurSpeed = m_fCurSpeed;
            //根据新坐标调整位置角度
            AutoRotate(iz, transform);
        }
        else if (dist > m_fOuterDistFlag)
        {
            // Beyond radius 133 (squared 17689), the horse is moved inward 15, stopped and
            // re-aimed.
            Quar.InnerOffPoint(ref posX, ref posZ, 15f);
            transform.position = new Vector3(posX, transform.position.y, posZ);
            m_fCurSpeed = 0f;
            m_oHorseEntity.m_fCurSpeed = m_fCurSpeed;
            AutoRotate(iz, transform);
        }
    }
    /// <summary>
    /// 根据圆心的情况纠正马的方位角度
    /// </summary>
    /// <param name="transform"></param>
    void AutoRotate(float point_z, Transform transform)
    {
        // Radial vector from the arc centre at (0, point_z) to the horse. It keeps the horse's own
        // y, so the angle below is not taken purely in the ground plane.
        Vector3 vtFromCenter = new Vector3(transform.position.x, transform.position.y, transform.position.z - point_z);
        Vector3 vtForward = transform.forward;
        float fAngle = Vector3.Angle(vtFromCenter, vtForward);
        // Vector3.Angle is unsigned, so the yaw change is angle − 90. A horse facing straight out
        // from the centre (0°) turns −90; one already tangent (90°) does not turn.
        transform.Rotate(0f, fAngle - 90f, 0f);
    }
   
}
