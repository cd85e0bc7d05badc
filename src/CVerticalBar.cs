/*
 * Init must run before GetOperateDir, because m_oRect stays null until then. Init also turns the
 * bar on curved ground by the angle from Quar. GetOperateDir builds a small rectangle around the
 * horse and, if the bar's position is inside it, steers the horse left or right.
 */
using UnityEngine;

public class CVerticalBar : CObstacle
{
    CRect m_oRect = null;

    public void Init()
    {
        m_oRect = new CRect();
        m_fDis = Quar.GetDisToCenter(transform.position.x, transform.position.z);
        // The start-jump distance comes from CommonData, not the fixed 7 used by other obstacles.
        m_fBeginJumpDis = CommonData.m_fBeginVertiJumpDis;
        if(Mathf.Abs(transform.position.z) > CommonData.m_fHalfStraFieldLen)
        {
            float angle = Quar.CalculateAngle(this.gameObject.transform.position.x, this.gameObject.transform.position.z);
            // Only the yaw changes, lowered by the angle Quar computes from the bar's x and z.
            Quaternion q = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y - angle, transform.eulerAngles.z);//记住转换就用这个
            transform.rotation = q;
        }
    }

    void Update()
    {

    }

    public override bool IsJump()
    {
        return false;
    }

    public override EuOperateDir GetOperateDir(Transform ts, CRect rect, bool bJump)
    {
        Quar.Construct(ts, m_oRect, 1.2f, 2.5f);//这里判断的区域一定不能太大，
        //否则马儿很容易提前判定碰撞而减速，并且厉害的减速甚至自身动画都来不及播放

        if (Quar.IsInside(m_oRect, new Point(this.transform.position.x, this.transform.position.z)))
        {
            // On curved ground a horse farther from the centre than the bar steers right. On the
            // straights |x| is compared instead, so with the bar at x = 10 a horse at 11 steers
            // right and one at 9 steers left.
            if (Mathf.Abs(transform.position.z) > CommonData.m_fHalfStraFieldLen)
            {
                float disForHorse = Quar.GetDisToCenter(ts.position.x, ts.position.z);
                if (disForHorse > m_fDis)
                {
                    return EuOperateDir.enum_right;
                }
                else
                {
                    return EuOperateDir.enum_left;
                }
            }
            else
            {
                if (Mathf.Abs(ts.position.x) > Mathf.Abs(transform.position.x))
                {
                    return EuOperateDir.enum_right;
                }
                else
                {
                    return EuOperateDir.enum_left;
                }
            }
        }
        else
        {
            return EuOperateDir.enum_none;
        }
    }

}
