/*
 * Base obstacle: by default it is not jumpable and gives no steering. Subclasses fill the distance
 * fields in Start or Init and override IsJump and GetOperateDir.
 */
using UnityEngine;

public class CObstacle : MonoBehaviour
{

    public float m_fInnerJumpDis;
    public float m_fDis;            //障碍物到中心点的距离
    public float m_fBeginJumpDis;
    protected bool m_bAnimation;
    protected string m_strAnimateName;

    public virtual bool IsJump()
    {
        return false;
    }

    public virtual EuOperateDir GetOperateDir(Transform ts, CRect rect, bool bJump)
    {
        return EuOperateDir.enum_none;
    }
}
