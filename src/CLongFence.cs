/*
 * Jumpable obstacle that keeps the base GetOperateDir, which returns none.
 */
using UnityEngine;


public class CLongFence : CObstacle
{
    void Start()
    {
    }

    public override bool IsJump()
    {
        return true;
    }
}
