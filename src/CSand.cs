/*
 * CSand is a jumpable obstacle. Its DealCollision caps at 5 the speed of horses within 2.5 units
 * of it, but does not change their state. GetOperateDir calls Quar with m_fInnerJumpDis.
 */
using UnityEngine;



public class CSand : CObstacle
{
    // Use this for initialization
    void Start()
    {
        m_fInnerJumpDis = 1.5f;
        m_fDis = Quar.GetDisToCenter(transform.position.x, transform.position.z);
        m_fBeginJumpDis = 7f;
    }
    void DealCollision()
    {
        float distance = 0;

        // Inclusive bound, so m_AiCount + 1 horses are checked.
        for (int i = 0; i <= CommonData.m_AiCount; ++i)
        {
            // Straight-line distance in the XZ plane, with y ignored; a horse offset by (1.5, 2)
            // is exactly 2.5 away, which is not below 2.5, so it has no effect.
            distance = Mathf.Sqrt((transform.position.x - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x) * ( this.transform.position.x - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x) +
                            (this.transform.position.z - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z) * (this.transform.position.z - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z));
            if (distance < 2.5f)
            {
                if (GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_fCurSpeed < 8 || GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_euState != EuHorseState.enum_Jump)
                {
                    // The cap is written to m_oHorseEntity.m_fCurSpeed, while the test above reads
                    // m_arrHorse[i].m_fCurSpeed.
                    GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_oHorseEntity.m_fCurSpeed = (GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_oHorseEntity.m_fCurSpeed) > 5 ? 5 : GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_oHorseEntity.m_fCurSpeed;
                }
            }
        }
    }

   
    public override bool IsJump()
    {
        return true;
    }

    public override EuOperateDir GetOperateDir(Transform ts, CRect rect, bool bJump)
    {
        if (bJump)
        {
            // Both branches make the same call, so bJump does not change the result.
            return Quar.GetOperateDir(transform, ts, m_fInnerJumpDis, m_fDis, rect);
        }
        else
        {
            return Quar.GetOperateDir(transform, ts, m_fInnerJumpDis, m_fDis, rect);
        }
    }

    
}
