/*
 * Once the camera skips the start animation, snaps this object to its starting x and y at a fixed
 * z, stops its animation, then disables itself.
 */
using UnityEngine;

//用于播放开场动画时，不要显示玩家，也不需要显示玩家的父类节点
public class CSetPlayerPos : MonoBehaviour 
{
	private Vector3 vtOriPos;
	private bool bDisable = false;

	void Start ()
	{ 
		vtOriPos = gameObject.transform.position;
		vtOriPos.z = -93.2f; 
	}
	
	void Update () 
	{ 
		if (bDisable)
		{
			enabled = false;
		}

		if (Camera.mainCamera.GetComponent<CTPCamera>().bJumpToStarAnimation)
		{
			gameObject.transform.position = vtOriPos;
			animation.Stop();
			
			// The component is disabled on the next Update, and that Update still runs the camera
			// check once more.
			bDisable = true;
		}
	}
}
