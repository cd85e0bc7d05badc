/*
 * Handles collision responses for a horse on a straight course. OnCollisionEnter and
 * OnCollisionStay switch on the other object's physics layer to slow the horse, trigger a jump,
 * play sounds, place particle effects, or push and turn the horse away from bars and other horses.
 * OnCollisionExit clears the per-contact flags. Three one-shot flags are armed on exit and
 * consumed on the next contact. They make the bar speed factor apply once per contact and start
 * the timers whose elapsed seconds set how far a push goes. AutoCheckPos keeps x inside a fixed
 * band, and GetHorseRunLength measures progress along z.
 */
using UnityEngine;

public class CHorseInLineSite:CHorse
{
    /// <summary>
    /// Speed multiplier derived from the heading angle of the current bar or horse contact; it is
    /// also reused to scale rotation corrections.
    /// </summary>
    private float factor;
    /// <summary>
    /// Time.time of the first bar contact since the last exit; seconds elapsed since then are the
    /// Lerp fraction for bar pushes.
    /// </summary>
    private float fBeginRotateTime;
    /// <summary>
    /// Time.time of the first horse contact since the last exit; seconds elapsed since then are the
    /// push distance and Lerp fraction in DealHorseCollision.
    /// </summary>
    private float fBeginRotateTimeCollideHorse;
    /// <summary>
    /// True until the bar speed factor has been applied for the current contact; OnCollisionExit
    /// sets it back to true.
    /// </summary>
    private bool bEnterCollision = true;
    /// <summary>
    /// True until fBeginRotateTime is taken for the current bar contact.
    /// </summary>
    private bool bBeginTime = true;
    /// <summary>
    /// True until fBeginRotateTimeCollideHorse is taken for the current horse contact.
    /// </summary>
    private bool bBeginTimeCollideHorse = true;
    public CHorseInLineSite(CHorseEntity horseEntity,float jumpRate,bool bPlayer)
        :base(horseEntity,jumpRate,bPlayer)
    {
        
    }
    
    /// <summary>
    /// Sets the minimum near-curve distance to 114.5, the square root of 13110.25, and creates the
    /// rectangle that DealHorseCollision fills through Quar.Construct.
    /// </summary>
    protected void InitOtherData()
    {
        m_fMinNearCurveDis = Mathf.Sqrt(13110.25f);
        m_oRect = new CRect();
    }
    /// <summary>
    /// Clears state no matter which collider was left, so leaving any object rearms the bar speed
    /// factor and restarts both push timers on the next contact.
    /// </summary>
    public override void OnCollisionExit(Collision other)
    {
        
        switch(other.gameObject.layer)
        {
            case 24:
                // Layers 24 and 25 are water and dust in OnCollisionEnter; their particle effect
                // for this horse id is reset when contact ends.
                CloneToolParticleEffect.instance.ReSetParticleSplashPos(m_oHorseEntity.m_iId);
                break;
            case 25:
                CloneToolParticleEffect.instance.ReSetParticleDustPos(m_oHorseEntity.m_iId);
                break;
        }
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
    public override void OnCollisionEnter(Transform transform,Collision other)
    {
        // Layers that fall through with only break, such as 13, 14 and 18, have no effect.
        switch(other.gameObject.layer)
        {
            case 11://wood wall
                m_bAvoidWoodWall = true;
                break;
            case 23://jinta wall
                m_bAvoidWoodWall = true;
                break;
            case 13:

                break;
            case 18:
                break;
            case 17:
                // An AI horse always jumps on layer 17; the player's horse jumps only after the
                // race has ended or while fAutoJumpTime is positive.
                if(!m_bPlayer || (m_bPlayer && (m_euRaceState==EuRaceState.raceEnd || fAutoJumpTime>0)))
                {
                    m_bJump = true;
                }
                break;
            case 19://bar
                if(m_bPlayer)
                {
                    CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_easy);
                }
                CollisionWithBar(transform,other);
                break;
            case 16:
                if(m_bPlayer)
                {
                    CPlayer.m_oInstance.SetCollisionForbidAddSpeed();
                }
                // Repeated hits are filtered: the same parent object counts again only if it has
                // moved more than 2 units and more than 0.1 s have passed since the last counted
                // hit; otherwise break skips the slowdown. A different parent name always counts.
                bool bInit = false;
                if(strLastHitObjName.Equals(other.gameObject.transform.parent.name))
                {
                    if(Vector3.Distance(vtLastHitObjPos,other.gameObject.transform.parent.position)>2 &&
                        Time.time - fBeginCollideTime > 0.1f)
                    {
                        bInit= true;        
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    bInit = true;
                    
                }
                if(bInit)
                {
                    // Speed above 30% of max is cut to 35% but never below that 30% floor. Example
                    // with max 40: the limit is 12, so 30 becomes 10.5 and is raised to 12; a
                    // speed of 10 is left alone.
                    float fLimit = m_oHorseEntity.m_fMaxSpeed * 0.3f;
                    if(m_oHorseEntity.m_fCurSpeed > fLimit)
                    {
                        m_oHorseEntity.m_fCurSpeed *= 0.35f;
                        if(m_oHorseEntity.m_fCurSpeed < fLimit)
                        {
                            m_oHorseEntity.m_fCurSpeed = fLimit;
                        }
                    }
                    
                    strLastHitObjName = other.gameObject.transform.parent.name;
                    vtLastHitObjPos = other.gameObject.transform.parent.position;
                    fBeginCollideTime = Time.time;
                    m_iHitCount++;
                }
                break;
            case 15:
                if(m_bPlayer)
                {
                    CPlayer.m_oInstance.SetCollisionForbidAddSpeed();
                }
                // Unlike layer 16, there is no repeat filter, so each enter sets speed to a
                // quarter of max, even if it was lower.
                m_oHorseEntity.m_fCurSpeed = m_oHorseEntity.m_fMaxSpeed*0.25f;
                m_fCurSpeed = m_oHorseEntity.m_fCurSpeed;
                break;
            case 14:
                break;
            case 24:// water
            {
                if(m_bPlayer)
                {
                    CPlayer.m_oInstance.SetCollisionForbidAddSpeed();
                }
                CloneToolParticleEffect.instance.SetParticleSplashPos(m_oHorseEntity.m_iId,other.contacts[0].point);
                // && binds before ||, so the null check guards only the distance test: the sound
                // plays for the player, or for a horse within 10 run-length units of the player's
                // horse.
                if(m_bPlayer || CPlayer.m_oInstance!=null &&
                   Mathf.Abs(m_fTotalRunLength - CPlayer.m_oInstance.m_objHorse.m_fTotalRunLength)<10)
                {
                    CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_water);
                }
                // Water uses the same repeat filter as layer 16, with its own name, position and
                // time. A counted hit also decrements iJumpCount and keeps 75% of speed above the
                // 30% floor; with max 40, 20 becomes 15.
                bool  binit = false;
                if(strLastHitWaterName.Equals(other.gameObject.transform.parent.name))
                {
                    if(Vector3.Distance(vtLastHitWaterPos,other.gameObject.transform.parent.position)>2 &&
                        Time.time - fBeginWaterTime > 0.1f)
                    {
                        binit= true;        
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    binit = true;
                    
                }
                if(binit)
                {
                    iJumpCount-=1;
                    float fLimit = m_oHorseEntity.m_fMaxSpeed * 0.3f;
                    if(m_oHorseEntity.m_fCurSpeed > fLimit)
                    {
                        m_oHorseEntity.m_fCurSpeed *= 0.75f;
                        if(m_oHorseEntity.m_fCurSpeed < fLimit)
                        {
                            m_oHorseEntity.m_fCurSpeed = fLimit;
                        }
                    }
                    strLastHitWaterName = other.gameObject.transform.parent.name;
                    vtLastHitWaterPos = other.gameObject.transform.parent.position;
                    fBeginWaterTime = Time.time;
                }
                break;
            }
            case 25:// dust
            {
                if(m_bPlayer)
                {
                    CPlayer.m_oInstance.SetCollisionForbidAddSpeed();
                }
                CloneToolParticleEffect.instance.SetParticleDustPos(m_oHorseEntity.m_iId,other.contacts[0].point);
                // Dust mirrors the water case, with separate tracking fields.
                bool bInitSand= false;
                if(strLastHitSandName.Equals(other.gameObject.transform.parent.name))
                {
                    if(Vector3.Distance(vtLastHitSandPos,other.gameObject.transform.parent.position)>2 &&
                        Time.time - fBeginSandTime > 0.1f)
                    {
                        bInitSand= true;        
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    bInitSand = true;
                    
                }
                if(bInitSand)
                {
                    iJumpCount-=1;
                    float fLimit = m_oHorseEntity.m_fMaxSpeed * 0.3f;
                    if(m_oHorseEntity.m_fCurSpeed > fLimit)
                    {
                        m_oHorseEntity.m_fCurSpeed *= 0.75f;
                        if(m_oHorseEntity.m_fCurSpeed < fLimit)
                        {
                            m_oHorseEntity.m_fCurSpeed = fLimit;
                        }
                    }
                    strLastHitSandName = other.gameObject.transform.parent.name;
                    vtLastHitSandPos = other.gameObject.transform.parent.position;
                    fBeginSandTime = Time.time;
                }
                break;
            }
            case 26://outer horse
                DealHorseCollision(transform,other);
                break;
            case 21://inner horse
                DealHorseCollision(transform,other);
                break;
        }
        
        
        
    }
    /// <summary>
    /// Treats the contact as head-on (straCollision) only when the other horse is ahead, meaning
    /// the dot product of this horse's forward and the direction to the other is positive. Only
    /// then is speed cut and bAddSpeed cleared. Every call pushes this horse horizontally away from
    /// the contact point by f, the seconds since first contact, so the push grows during a
    /// sustained contact. A horse that is not head-on returns after that push.
    /// </summary>
    void DealHorseCollision(Transform transform,Collision other)
    {
        float angle = Vector3.Angle(transform.forward,other.transform.forward);
        bool straCollision = false;
        bAddSpeed = true;
        Vector3 vtToOther = other.transform.position - transform.position;
        if(Vector3.Dot(transform.forward.normalized,vtToOther.normalized) > 0)
        {
            straCollision = true;
            bAddSpeed = false;
        }
        // A heading that differs by more than 20 degrees from the horse ahead caps speed at 20.
        if(straCollision && angle >20 && m_oHorseEntity.m_fCurSpeed > 20)
        {
            m_oHorseEntity.m_fCurSpeed = 20;
            m_fCurSpeed = 20;
        }
        if(straCollision)
        {
            // factor falls linearly as the headings depart from parallel in either direction. For
            // 30 or 150 degrees: 1 - 30*0.006 = 0.82; at 90 degrees it is 0.46. This runs on every
            // call, and OnCollisionStay calls it too, so the cut compounds while contact lasts.
            if(angle > 90)
            {
                factor  = (1 - (180 - angle) * 0.006f);
            }
            else
            {
                factor  = (1 - angle * 0.006f);
            }
            m_oHorseEntity.m_fCurSpeed *= factor;
        }
        if(bBeginTimeCollideHorse)
        {
            fBeginRotateTimeCollideHorse= Time.time;
            bBeginTimeCollideHorse = false;
        }
        // f is both a distance in units and a Lerp fraction; Vector3.Lerp clamps fractions above
        // 1.
        float f = Time.time-fBeginRotateTimeCollideHorse;
        // The contact point is flattened to this horse's height, so the push is purely horizontal.
        Vector3 pos = new Vector3(other.contacts[0].point.x,transform.position.y,other.contacts[0].point.z);
        pos = transform.position + ((transform.position - pos).normalized * f);
        // y is pinned to -0.03 after every position change in this class.
        pos.y = -0.03f; transform.position = pos;
        transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);

        if(!straCollision)
        {
            return;
        }
        // The horses overlap (within 1.2 in x and 2.24 in z). Only when x > 0 does this horse step
        // 0.6 away from the other in x, and only if it stays below 129.1 on the larger-x side or
        // above fMinNearStraDis on the other side.
        if(Mathf.Abs(transform.position.x-other.transform.position.x)<1.2f && Mathf.Abs(transform.position.z-other.transform.position.z)<2.24f)
        {
            if(straCollision && m_oHorseEntity.m_fCurSpeed > 20)
            {
                m_oHorseEntity.m_fCurSpeed = 20;
                m_fCurSpeed = 20;
            }

            if(transform.position.x>0)
            {
                if(transform.position.x>other.transform.position.x)
                {
                    if(transform.position.x+0.6f <129.1f)
                    {
                        transform.position = Vector3.Lerp(transform.position,new Vector3(transform.position.x+0.6f,transform.position.y,transform.position.z),f);
                    }
                }
                else
                {
                    if(transform.position.x-0.6f>fMinNearStraDis)
                    {
                        transform.position = Vector3.Lerp(transform.position,new Vector3(transform.position.x-0.6f,transform.position.y,transform.position.z),f);
                    }
                }
            }
            transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
        }
        else 
        {
            // The headings are nearly perpendicular. If this horse itself faces more than 70
            // degrees away from +z, nothing is done. Otherwise the other horse is moved 1.68 to
            // one side, given this horse's rotation and stopped.
            if(angle >70 && angle < 110)
            {
                if(Vector3.Angle(transform.forward,new Vector3(0,0,1))>70)
                {
                    return;
                }
                // This tests whether |x| is above 117.9. Example: x = 120 puts the other horse at
                // 118.32, and x = 115 puts it at 116.68; for negative x the offsets are mirrored.
                if(Mathf.Abs(transform.position.x)-112.9f >5)
                {
                    float otherX = (transform.position.x>0)?transform.position.x-1.6800001f:transform.position.x+1.6800001f;
                    other.transform.position = new Vector3(otherX,transform.position.y,transform.position.z);
                }
                else
                {
                    float otherX = (transform.position.x>0)?transform.position.x+1.6800001f:transform.position.x-1.6800001f;
                    other.transform.position = new Vector3(otherX,transform.position.y,transform.position.z);
                }
                transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
                other.transform.eulerAngles = transform.eulerAngles;
                other.transform.eulerAngles = transform.eulerAngles;
                // The other horse may carry either a CPlayer or an AiHorse; whichever it has gets
                // its speed zeroed.
                if(other.transform.GetComponent<CPlayer>()!=null)
                {
                    other.transform.GetComponent<CPlayer>().m_objHorse.SetZeroOfSpeed();
                }
                else if(other.transform.GetComponent<AiHorse>()!=null)
                {
                    other.transform.GetComponent<AiHorse>().m_objHorse.SetZeroOfSpeed();
                }
            }
            else
            {
                // For the remaining angles, this horse backs up f units along its forward and a
                // 2.8 by 1.68 rectangle is built around it. If the other horse's centre is outside
                // that rectangle, this horse also turns toward facing +z by (1-factor)*0.6. In
                // both cases it then moves 0.6 away from the other in x.
                bool binitRotate = false,bBinitPosition =false;
                
                if(straCollision)
                {
                    Vector3 tmp = transform.forward*f;
                    transform.position += -tmp;
                }
                float width = 2.8f;
                Quar.Construct(transform,m_oRect,width,1.6800001f);
                if(Quar.IsInside(m_oRect,new Point(other.transform.position.x,other.transform.position.z)))
                {
                    bBinitPosition = true;
                }
                else
                {
                    binitRotate = true;
                    bBinitPosition = true;
                }
                // Example: with factor 0.82 the rotation Lerp fraction is 0.18*0.6 = 0.108 per
                // call.
                float fAngleFactor = (1-factor) * 0.6f;
                if(binitRotate)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(Vector3.zero),fAngleFactor);
                }
                float fStep = 0.6f;
                if(bBinitPosition)
                {
                    float xxx,yyy;
                    xxx = transform.position.x;
                    yyy = transform.position.z;
                    if(transform.position.x>other.transform.position.x)
                    {
                        transform.position = Vector3.Lerp(transform.position,new Vector3(transform.position.x+fStep,transform.position.y,transform.position.z),f);
                    }
                    else
                    {
                        transform.position = Vector3.Lerp(transform.position,new Vector3(transform.position.x-fStep,transform.position.y,transform.position.z),f);
                    }
                }
                transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
            }
        }
    }
    public override void OnCollisionStay(Transform transform,Collision other)
    {
        // While contact lasts, only bars and horses keep acting; their push fractions keep growing
        // because the start times were taken on first contact.
        switch(other.gameObject.layer)
        {
            case 13:

                break;
            case 18:
                break;
            case 17:

                break;
            case 19://bar
                 CollisionWithBar(transform,other);
                 break;
            case 16:
                break;
            case 15:
                break;
            case 14:
                break;
            case 23://jinta wall
                break;
            case 26://outer horse
                DealHorseCollision(transform,other);
                break;
            case 21://inner horse
                DealHorseCollision(transform,other);
                break;
            case 24:// water
                
                break;
            case 25:// dust
               
                break;
        }
    }
    public override void AutoCheckPos(Transform transform)
    {
        // Any x outside 111.9 to 130.1 puts the horse back at x = 122, facing rotation zero, with
        // speed zero in both speed fields.
        if(transform.position.x<111.9f || transform.position.x>130.1f)
        {
            transform.position = new Vector3(122,transform.position.y,transform.position.z);
            transform.localEulerAngles = Vector3.zero;
            m_fCurSpeed = 0;
            m_oHorseEntity.m_fCurSpeed = m_fCurSpeed;
        }
    }
    public override float GetHorseRunLength(Vector3 pos)
    {
        // z is truncated to an int before subtracting the start line. If the start line were 50, z
        // = 250.7 would give 200. The result is also cached in m_fTotalRunLength, which the water
        // sound check reads from the player's horse.
        m_fTotalRunLength = (int)pos.z-CommonData.BEGIN_POS_LINE_SITE;
        return m_fTotalRunLength;
    }
    void CollisionWithBar(Transform transform,Collision other)
    {
        // Speed is first capped at 20, then at 18 (in both speed fields) when the headings cross
        // at 10 to 170 degrees. The angle factor is applied once per contact, through
        // bEnterCollision.
        float x,z;
        x = transform.position.x;
        z = transform.position.z;
        float angle = Vector3.Angle(other.transform.forward,transform.forward);
        Quaternion destQuar =  Quaternion.Euler(other.transform.eulerAngles);
        if(m_oHorseEntity.m_fCurSpeed > 20)
        {
            m_oHorseEntity.m_fCurSpeed = 20;
        }
        if(angle >10 && angle < 170 && m_oHorseEntity.m_fCurSpeed > 18)
        {
            m_oHorseEntity.m_fCurSpeed = 18;
            m_fCurSpeed = 18;
        }
        
        
        if(angle > 90)
        {
            
            factor = (1 - (180 - angle) * 0.006f);
        }
        else
        {
            factor = (1 - angle * 0.006f);
        }
        if(bEnterCollision)
        {
            m_oHorseEntity.m_fCurSpeed *= factor;
            bEnterCollision = false;
        }
        float cur = 0f;
        if(other.transform.localEulerAngles.y > 270)
        {
            cur = other.transform.localEulerAngles.y - 90f;
        }
        else
        {
            cur = other.transform.localEulerAngles.y + 90f;
        }
        if(bBeginTime)
        {
            fBeginRotateTime = Time.time;
            bBeginTime = false;
        }
        // The rotation fraction is (1-factor)*0.6, so a 20 degree crossing (factor 0.88) turns
        // 7.2% toward the target on each call. The position fraction is the seconds since first
        // bar contact.
        m_fCollisionInnerAngleFactor = (1-factor) * 0.6f;
        m_fCollisionInnerPosFactor = Time.time - fBeginRotateTime;
        
        // Only bars named "CubeRight1" or "CubeRight2" move the horse; other bar names get only
        // the speed changes. A heading within 90 degrees of the bar's forward turns the horse
        // toward rotation 0, otherwise toward 180.
        if(other.gameObject.name.Equals("CubeRight1"))
        {
            if(angle <= 90)
            {
                destQuar = Quaternion.Euler(Vector3.zero);
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation,destQuar,m_fCollisionInnerAngleFactor);
                    m_bLeftCollide = true;
                }
            }
            else
            {
                m_bRightCollide = true;
                destQuar = Quaternion.Euler(new Vector3(0,180,0));
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation,destQuar,m_fCollisionInnerAngleFactor);
                }
            }
            // "CubeRight1" pushes toward larger x by up to 1.2 from the x read at entry.
            transform.position = Vector3.Lerp(transform.position,new Vector3(x+1.2f,transform.position.y,transform.position.z),m_fCollisionInnerPosFactor);
        }
        else if(other.gameObject.name.Equals("CubeRight2"))
        {
            if(angle <= 90)
            {
                m_bRightCollide = true;
                destQuar = Quaternion.Euler(Vector3.zero);
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation,destQuar,m_fCollisionInnerAngleFactor);
                }
            }
            else
            {
                m_bLeftCollide = true;
                destQuar = Quaternion.Euler(new Vector3(0,180,0));
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation,destQuar,m_fCollisionInnerAngleFactor);
                }
            }
            float fDis = 1.7f;
            // "CubeRight2" pushes toward smaller x by up to 1.7, also restoring the z read at
            // entry.
            transform.position = Vector3.Lerp(transform.position,new Vector3(x-fDis,transform.position.y,z),m_fCollisionInnerPosFactor);
        }
        
        transform.position = new Vector3(transform.position.x, -0.03f, transform.position.z);
    }
    /// <summary>
    /// Reports whether moving 1.68 toward smaller x is possible. It returns false if that would
    /// reach fMinNearStraDis. It also returns false if another horse (ids 0 to m_AiCount, skipping
    /// this one) lies 0 to 1.68 below x-0.2 and between z-2.8 and z+5.6. The z window reaches twice
    /// as far on the +z side.
    /// </summary>
    bool IsInnerOffRightStra(float x,float z)
    {
        if(x-1.6800001f<=fMinNearStraDis)
        {
            return false;
        }
        x-=0.2f;
        float topPoint = z + 5.6f;
        float belowPoint = z - 2.8f;
        for(int iii = CommonData.m_AiCount;iii>=0;iii--)
        {
            if(iii == m_oHorseEntity.m_iId)
                continue;
            if(x-GameLogic.instance.m_InstanHorse.m_arrHorsePos[iii].position.x>0)
            {
                if(x - GameLogic.instance.m_InstanHorse.m_arrHorsePos[iii].position.x <1.6800001f)
                {
                    if(GameLogic.instance.m_InstanHorse.m_arrHorsePos[iii].position.z<topPoint && 
                        GameLogic.instance.m_InstanHorse.m_arrHorsePos[iii].position.z>belowPoint)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Mirror of IsInnerOffRightStra toward larger x: it returns false past 129.1, or when a horse
    /// lies 0 to 1.68 above x+0.2 inside the same z window.
    /// </summary>
    bool IsOuterOffRightStra(float x,float z)
    {
        if(x+1.6800001f > 129.1f)
        {
            return false;
        }
        x+=0.2f;
        float topPoint = z + 5.6f;
        float belowPoint = z - 2.8f;
        for(int iii = CommonData.m_AiCount;iii>=0;iii--)
        {
            if(iii == m_oHorseEntity.m_iId)
                continue;
            if(GameLogic.instance.m_InstanHorse.m_arrHorsePos[iii].position.x-x>0)
            {
                if(GameLogic.instance.m_InstanHorse.m_arrHorsePos[iii].position.x - x < 1.6800001f)
                {
                    if(GameLogic.instance.m_InstanHorse.m_arrHorsePos[iii].position.z>belowPoint
                        && GameLogic.instance.m_InstanHorse.m_arrHorsePos[iii].position.z<topPoint)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
}
