/*
 * Base steering model for one AI horse, holding detection, turning and pumping helpers. Its Update
 * does nothing and is virtual, so the site types built by CMatchFactory can override it. Detection
 * builds a four-cornered CRect around the horse in the XZ plane and tests the other horses'
 * positions with Quar.IsInRect. Turning treats the track as straights where z lies within
 * m_fHalfStraFieldLen, joined by curves around (0, ±m_fHalfStraFieldLen). Pump's caps come from
 * SetMatchSpeed, which must run again whenever the top speed changes.
 */
using UnityEngine;

public class CMatchModel
{
    protected const int op_back = 0;

    //运动参数
    protected const int op_left = 1;
    protected const int op_right = 2;
    protected const int op_forward = 4;

    public enum EuRunState
    {
        enum_run_state_forward,
        enum_run_state_left,
        enum_run_state_right,
        enum_run_state_easy,
        enum_run_state_transition,
        enum_run_state_to_target,
        enum_run_state_leftside_target,
        enum_run_state_rightside_target,
    };


    public enum EuSpeedState
    {
        enum_speed_add,
        enum_speed_decrement,
        enum_speed_keep,
    }

    public enum EuAvoidTarget
    {
        enum_avoid_none,
        enum_avoid_horse,
        enum_avoid_vertical_bar,
        enum_avoid_left_arm,
        enum_avoid_right_arm,
    }

    protected CHorse m_objHorse;

    protected Transform transform;

    protected float CheckDamping;

    protected EuRunState m_euRunState = EuRunState.enum_run_state_transition;

    protected int m_iOperDirCal;

    protected CRect rectForward;
    protected CRect rectLeft;
    protected CRect rectRight;
    protected CRect rectCurPos;

    protected Vector3 vtOriForward;
    protected Vector3 vtOriRight;

    protected EuAvoidTarget m_euAvoidTarget;

    protected float angle;

    //加速状态
    protected EuSpeedState m_euSpeedState;

    /// <summary>
    /// 保存等待时间策略
    /// </summary>
    protected float[] m_arrPumpTime = { 2.0f, 2.2f, 2.4f, 2.6f };

    //初始状态下点击一次马平均多少S
    //状态下降的点击一次的时间
    protected float PUMP_FACTOR;

    //控制方向的参数组
    public float[] RotateFactor = {2, 4, 6 };



    /// <summary>
    /// 保存检测左右方块前方块坐标
    /// </summary>
    protected Vector3 forwardPosBottom;
    protected Vector3 forwardPosRight;
    protected Vector3 forwardPosLeft;
    protected Vector3 forwardPosTop;

    /// <summary>
    /// 保存检测左右方块右方块坐标
    /// </summary>
    protected Vector3 rightPosLeft;
    protected Vector3 rightPosTop;
    protected Vector3 rightPosRight;
    protected Vector3 rightPosBottom;

    /// <summary>
    /// 保存检测左右方块左方块坐标
    /// </summary>
    protected Vector3 leftPosLeft;
    protected Vector3 leftPosTop;
    protected Vector3 leftPosRight;
    protected Vector3 leftPosBottom;


    /// <summary>
    /// 保存检测前方方块坐标
    /// </summary>
    protected Vector3 curPosLeft;
    protected Vector3 curPosTop;
    protected Vector3 curPosRight;
    protected Vector3 curPosBottom;


    /// <summary>
    /// 速度上限保存
    /// </summary>
    float fNormalSpeedLimit;
    float fSprintSpeedLimit;

    public CMatchModel(CHorse oHorse,Transform transform)
    {
        m_objHorse = oHorse;
        this.transform = transform;
        angle = 25;
        m_iOperDirCal = op_back;
        CheckDamping = RotateFactor[1];

        rectForward = new CRect();
        rectLeft = new CRect();
        rectRight = new CRect();
        rectCurPos = new CRect();

        // Random.Range with int bounds excludes 4, so one of the four entries is chosen, giving
        // each AI a pump interval between 2.0 and 2.6 seconds.
        PUMP_FACTOR = m_arrPumpTime[Random.Range(0, 4)];

        SetMatchSpeed();
    }

    public void SetMatchSpeed()
    {
        fSprintSpeedLimit = m_objHorse.m_oHorseEntity.m_fSprintAssignRate * m_objHorse.m_oHorseEntity.m_fMaxSpeed;
        fNormalSpeedLimit = m_objHorse.m_oHorseEntity.m_fNormalAssignRate * m_objHorse.m_oHorseEntity.m_fMaxSpeed;
    }

  


    public virtual void Update()
    {
        
    }


    /// <summary>
    /// 检测马的前方个体
    /// </summary>
    /// <param name="speed"></param>
    /// <returns></returns>
    protected bool IsForwardWithHorse(out float speed)
    {
        // The strip runs from the horse to 7 units ahead (2.8 × 2.5) and reaches 0.6 to each side.
        // Its corners are passed front-left, front-right, rear-right, rear-left, going round the
        // edge in order.
        Vector3 vtDir = transform.right * 0.6f;
        Vector3 vtOri = transform.position + transform.forward * 2.8f * 2.5f;

        forwardPosLeft = vtOri - vtDir;
        forwardPosTop = vtOri + vtDir;
        forwardPosBottom = transform.position - vtDir;
        forwardPosRight = transform.position + vtDir;

        rectForward.SetValue(forwardPosLeft, forwardPosTop, forwardPosRight, forwardPosBottom);

        float max = 65535;
        float distance;
        int horseId = -1;

        for (int i = 0; i < CommonData.m_iHorseCount; i++)
        {
            if (i == m_objHorse.m_oHorseEntity.m_iId)
                continue;

            if (Quar.IsInRect(rectForward, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z))
            {
                 distance = Vector3.Distance(transform.position, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position);

                 if (distance < max)
                 {
                     horseId = i;
                     max = distance;
                 }
            }
        }

        // True with speed -1 means no horse is ahead. False means one is, and speed then holds the
        // nearest one's current speed.
        if (horseId == -1)
        {
            speed = -1;
            return true;
        }
        
        speed = GameLogic.instance.m_InstanHorse.m_arrHorse[horseId].m_fCurSpeed;

        return false;
    }

    /// <summary>
    /// 判断是否到达内边界
    /// </summary>
    protected bool IsToInner()
    {
        // Returns false whenever the horse is not at the inner bound, so true needs both the bound
        // and a clear left side.
        if (m_objHorse.IsInnerBoundOfField(transform.position.x, transform.position.z) == false)
            return false;

        Vector3 vtDir = transform.right * 0.6f;
        Vector3 vtOri = transform.forward * 2.8f * 1.2f;

        // The left strip lies 0.6 to 1.8 units left of the horse and runs from 3.36 units behind
        // (2.8 × 1.2) to 6.72 ahead.
        leftPosTop = transform.position + 2 * vtOri - vtDir;
        leftPosRight = transform.position - vtOri - vtDir;

        vtDir *= 2;
        leftPosLeft = leftPosTop - vtDir;
        leftPosBottom = leftPosRight - vtDir;

        rectLeft.SetValue(leftPosLeft, leftPosTop, leftPosRight, leftPosBottom);


        // Scans ids from CommonData.m_AiCount down to 0 inclusive. A hit records a horse as the
        // avoid target; m_euAvoidTarget is not cleared here when the way is clear.
        for (int i = CommonData.m_AiCount; i >= 0; i--)
        {
            if (i == m_objHorse.m_oHorseEntity.m_iId)
                continue;

            if (Quar.IsInRect(rectLeft, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z))
            {
                m_euAvoidTarget = EuAvoidTarget.enum_avoid_horse;
                return false;
            }
        }

        return true;
    }


    /// <summary>
    /// 判断是否到达外边界
    /// </summary>
    protected bool IsToOuter()
    {
        if (m_objHorse.IsOuterBoundOfField(transform.position.x, transform.position.z) == false)
            return false;

        Vector3 vtDir = transform.right * 0.6f;
        Vector3 vtOri = transform.forward * 2.8f * 1.2f;

        // Mirror of the strip in IsToInner: 0.6 to 1.8 units right, from 3.36 behind to 6.72
        // ahead.
        rightPosLeft = transform.position + 2 * vtOri + vtDir;
        rightPosBottom = transform.position - vtOri + vtDir;

        vtDir *= 2;
        rightPosTop = rightPosLeft + vtDir;
        rightPosRight = rightPosBottom + vtDir;

        rectRight.SetValue(rightPosLeft, rightPosTop, rightPosRight, rightPosBottom);

        for (int i = CommonData.m_AiCount; i >= 0; i--)
        {
            if (i == m_objHorse.m_oHorseEntity.m_iId)
                continue;

            if (Quar.IsInRect(rectRight, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z))
            {
                m_euAvoidTarget = EuAvoidTarget.enum_avoid_horse;
                return false;
            }
        }

        return true;
    }


    /// <summary>
    /// 判断转弯后前方个体
    /// </summary>
    protected bool IsForwardRotate()
    {
        // A 5.6 by 5.6 square centred on the horse, 2.8 units each way along forward and right;
        // any other horse inside makes the result false.
        Vector3 vtDir = transform.right * 2.8f;
        Vector3 vtOri = transform.forward * 2.8f;

        curPosRight = transform.position - vtOri + vtDir;
        curPosTop = transform.position + vtOri + vtDir;

        vtDir *=  2;
        curPosLeft = curPosTop - vtDir;
        curPosBottom = curPosRight - vtDir;

        rectCurPos.SetValue(curPosLeft, curPosTop, curPosRight, curPosBottom);

        for (int i = 0; i < CommonData.m_iHorseCount; i++)
        {
            if (i == m_objHorse.m_oHorseEntity.m_iId)
                continue;

            if (Quar.IsInRect(rectCurPos, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 判断是否是在转弯
    /// </summary>
    protected bool CheckCurve(float angle)
    {
        // The parameter hides the angle field. Only turns under half a degree either way are
        // applied, and true means the turn was made.
        if (angle < 0.5 && angle > -0.5)
        {
            this.transform.Rotate(new Vector3(0, angle, 0));
            return true;
        }
        return false;
    }



    /// <summary>
    /// 判断前进方向
    /// </summary>
    public void AdjustDirection()
    {
        // On the x > 0 side the straight runs toward +z, on the other side toward -z. Between the
        // ends the heading snaps to that direction; past either end AutoRotate follows the curve.
        if (transform.position.x > 0)
        {
            if (transform.position.z > CommonData.m_fHalfStraFieldLen)
            {
                RightRotateTop();
            }
            else if (transform.position.z < -CommonData.m_fHalfStraFieldLen)
            {
                RightRotateDown();
            }
            else
            {
                CheckAngle(1);
            }
        }
        else
        {
            if (transform.position.z > CommonData.m_fHalfStraFieldLen)
            {
                LeftRotateDown();
            }
            else if (transform.position.z < -CommonData.m_fHalfStraFieldLen)
            {
                LeftRotateTop();
            }
            else
            {
                CheckAngle(-1);
            }
        }
    }

    /// <summary>
    /// 向前方移动
    /// </summary>
    public void ForwardMove()
    {
        transform.position += transform.forward * m_objHorse.m_fCurSpeed * Time.deltaTime;
    }

    protected void CheckAngle(int positiveDirectionOrNegative)
    {
        Vector3 tempAngle = new Vector3(0, 0, positiveDirectionOrNegative);
        // Vector3.Angle is unsigned, so the sign comes from which side the target lies on. With
        // the heading 10 degrees right of +z, +z lies to the left, the dot is negative and the
        // horse turns -10 degrees in one step.
        float Dot = Vector3.Angle(transform.forward, tempAngle);

        if (Dot > 1e-06f || Dot < -1e-06f)
        {
            transform.Rotate(0f, Vector3.Dot(transform.right, tempAngle) < 0 ? -Dot : Dot, 0f);
        }
    }

    private void AutoRotate(float point_z)
    {
        Vector3 dirPoint;
        Vector3 dirForward;
        float angle;

        // Vector from the curve centre (0, 0, point_z) to the horse. The horse turns by the
        // unsigned angle between it and the heading minus 90 degrees, so 95 gives a 5-degree turn
        // and 90 none.
        dirPoint = new Vector3(transform.position.x, transform.position.y, transform.position.z - point_z);
        dirForward = this.transform.forward;
        angle = Vector3.Angle(dirPoint, dirForward);
        transform.Rotate(0, angle - 90, 0);
    }

    private void RightRotateTop()
    {
        // The left and right helpers share centres: each passes +m_fHalfStraFieldLen or
        // -m_fHalfStraFieldLen according to the end of the track, not the side.
        AutoRotate(CommonData.m_fHalfStraFieldLen);
    }

    private void RightRotateDown()
    {
        AutoRotate(-CommonData.m_fHalfStraFieldLen);
    }

    private void LeftRotateDown()
    {
        AutoRotate(CommonData.m_fHalfStraFieldLen);
    }

    private void LeftRotateTop()
    {
        AutoRotate(-CommonData.m_fHalfStraFieldLen);
    }


    protected void Pump()
    {
        // Fires at most once per PUMP_FACTOR seconds and resets the timer each time. The
        // push-animation flag is true only on that frame, even when the speed is already at the
        // cap and IncreaseSpeed is skipped.
        m_objHorse.m_fPumpTime -= Time.deltaTime;
        if (m_objHorse.m_fPumpTime < 0)
        {
            // Inside the final 200 units the sprint cap applies, e.g. a 1000-unit match with 850
            // run leaves 150 and uses fSprintSpeedLimit.
            if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sMatchLength - m_objHorse.m_fTotalRunLength < 200)
            {
                if (m_objHorse.m_fCurSpeed <= fSprintSpeedLimit)
                {
                    m_objHorse.IncreaseSpeed();
                }
            }
            else
            {
                if (m_objHorse.m_fCurSpeed <= fNormalSpeedLimit)
                {
                    m_objHorse.IncreaseSpeed();
                }
            }

            m_objHorse.bPlayPushAnimation = true;
            m_objHorse.m_fPumpTime = PUMP_FACTOR;
        }
        else
        {
            m_objHorse.bPlayPushAnimation = false;
        }
    }



    protected bool CheckOfStra()
    {
        // Snaps the heading onto the lane direction once it is within 0.1 degrees. On the x > 0
        // side the whole rotation is reset; on the other side only the yaw becomes 180 and the x
        // and z angles are kept.
        if (transform.position.x > 0)
        {
            if (Vector3.Angle(transform.forward, new Vector3(0, 0, 1)) < 0.1f)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                return true;
            }
        }
        else
        {
            if (Vector3.Angle(transform.forward, new Vector3(0, 0, -1)) < 0.1f)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180, transform.eulerAngles.z);
                return true;
            }
        }
        return false;
    }
}
