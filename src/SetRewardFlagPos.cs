/*
 * Places reward flags at screen positions given as fractions of the screen, converting them to
 * world space through a camera, and hides them by index.
 */
using UnityEngine;

public class SetRewardFlagPos : MonoBehaviour {

    public GameObject oCamera;
    public GameObject[] oFlag;
    static Vector3 vtPos;

    public void SetStepPos(int index,Vector3 pos)
    {
        oFlag[index].active = true;
        vtPos = pos;
        // For example, x 0.5 on a 1920-wide screen gives 960 pixels, and z passes through as the
        // camera depth.
        vtPos.x = vtPos.x * Screen.width;
        vtPos.y = vtPos.y *Screen.height;
        oFlag[index].transform.position = oCamera.camera.ScreenToWorldPoint(vtPos);
    }

    public void DisableFlag(int index)
    {
        if (index < 0 || index >= oFlag.Length)
        {
            return;
        }
        oFlag[index].active = false;
    }
}
