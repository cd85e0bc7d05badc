/*
 * CCrossBar is a jumpable obstacle: Start sets its jump distances and its distance to the centre
 * via Quar. DealCollision finds horses inside the bar's area, using a rotated rectangle when |z|
 * exceeds CommonData.m_fHalfStraFieldLen and an axis-aligned box otherwise. Each horse it catches
 * has its speed capped at 5 and is put into the jump state. GetOperateDir passes the bar's
 * transform and distances to Quar.GetOperateDir.
 */
using UnityEngine;


public class CCrossBar : CObstacle
{
	// Use this for initialization
	void Start () 
	{
		m_fInnerJumpDis = 1.5f;
		m_fDis = Quar.GetDisToCenter(transform.position.x, transform.position.z);
		m_fBeginJumpDis = 7f;
	}
    private void DealCollision()
    {
        float x0 = 0.0f, y0 = 0, x1 = 0, y1 = 0, x2 = 0, y2 = 0, x3 = 0, y3 = 0;
        int i = 0;
        if (Mathf.Abs(transform.position.z) > CommonData.m_fHalfStraFieldLen)
        {
            // The rectangle is built around the bar from the sizes 2.5 and 7, and its four corners
            // come back through the ref arguments.
            Quar.ConstructRect(this.transform, 2.5f, 7f, ref x0, ref y0, ref x1, ref y1, ref x2, ref y2, ref x3, ref y3);
            for (i = 0; i < CommonData.m_iHorseCount; ++i)
            {
                // Corners are passed in the order 0, 1, 3, 2, and the horse is tested by its x and
                // z only.
                if (Quar.IsInside(new Point(x0, y0), new Point(x1, y1), new Point(x3, y3), new Point(x2, y2), new Point(GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x,
                     GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z)))
                {
                    // A horse already jumping at speed 8 or more is left alone; for example, a
                    // horse at speed 9 that is not jumping is cut to 5 and made to jump.
                    if (GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_fCurSpeed < 8 || GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_euState != EuHorseState.enum_Jump)
                    {
                        GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_fCurSpeed = (GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_fCurSpeed) > 5 ? 5 : GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_fCurSpeed;
                        GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_euState = EuHorseState.enum_Jump;
                    }
                }
            }
        }
        else
        {
            // This loop runs to m_AiCount inclusive, so it covers m_AiCount + 1 horses, while the
            // curved branch uses m_iHorseCount.
            for (i = 0; i <= CommonData.m_AiCount; ++i)
            {
                // The box reaches 2.5 either side in x and only 0.8 in z.
                if (Mathf.Abs(GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x - transform.position.x) < 2.5f && Mathf.Abs(GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z - transform.position.z) < 0.8f)
                {
                    if (GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_fCurSpeed < 8 || GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_euState != EuHorseState.enum_Jump)
                    {
                        GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_fCurSpeed = (GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_fCurSpeed) > 5 ? 5 : GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_fCurSpeed;
                        GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_euState = EuHorseState.enum_Jump;
                    }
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
        // When jumping, a fixed 2.5 replaces m_fInnerJumpDis (1.5).
        if (bJump)
        {
            return Quar.GetOperateDir(transform, ts, 2.5f, m_fDis, rect);
        }
        else
        {
            return Quar.GetOperateDir(transform, ts, m_fInnerJumpDis, m_fDis, rect);
        }
    }

   
}
