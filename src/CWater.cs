/*
 * Sets the jump distances and the distance to the centre, and keeps the base defaults: not
 * jumpable, no steering.
 */
using UnityEngine;


public class CWater : CObstacle
{
    // Use this for initialization
    void Start()
    {
        m_fInnerJumpDis = 1.5f;
        m_fDis = Quar.GetDisToCenter(transform.position.x, transform.position.z);
        m_fBeginJumpDis = 7f;
    }
}
