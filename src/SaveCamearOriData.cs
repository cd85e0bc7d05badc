/*
 * Sits on the menu scene's main camera (the camera that carries EnterStableOfCamera). Awake records
 * the camera's starting position and euler angles, before EnterStableOfCamera or the intro clip
 * move it, so that UiMain can put the camera back when it returns to the title.
 */
using UnityEngine;

public class SaveCamearOriData : MonoBehaviour {

	public static Vector3 vtCameraOriPos;			//摄像机初始位置
	public static Vector3 vtCamearOriEulerAngle;	//摄像机初始角度

	void Awake()
	{
		vtCameraOriPos = transform.position;
		vtCamearOriEulerAngle = transform.eulerAngles;
	}
}
