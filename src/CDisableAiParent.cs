/*
 * Holds a start-animation root in place and controls its snow effect until the race begins, then
 * hides the root. Start finds the snow child and shows it only when the current level snows,
 * except on the three named roots and on small phones. Update snaps the object back when the
 * camera skips the start animation and, once racing, detaches the AI horse and deactivates itself.
 */
using UnityEngine;

//用于播放开场动画时，不要显示AI，也不需要显示AI父类的节点
public class CDisableAiParent : MonoBehaviour 
{
	private Vector3 vtOriPos;
	private GameObject objSnow;
	private string strSnow = "forwardSnowWind";

	void Start () 
	{ 
		vtOriPos = gameObject.transform.position;
		vtOriPos.z = -93.2f; 

		// Enumerating a Transform visits its direct children, so only an immediate child named
		// strSnow is found.
		foreach(Transform child in transform.GetComponentInChildren<Transform>())
		{
			if(child.gameObject.name.Equals(strSnow))
			{
				objSnow = child.gameObject;
				if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].bSnowing)
				{
					child.gameObject.SetActiveRecursively(true);
				}
				else
				{
					objSnow.SetActiveRecursively(false);
				}
				break;
			}
		}
		if(gameObject.name.Equals("root2") || gameObject.name.Equals("root1") || gameObject.name.Equals("root3"))
		{
			objSnow.SetActiveRecursively(false);
		}

		if(CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone)
		{
			objSnow.SetActiveRecursively(false);
		}
	}

	void Update () 
	{ 
		if (Camera.mainCamera.GetComponent<CTPCamera>().bJumpToStarAnimation)
		{
			gameObject.transform.position = vtOriPos;
			animation.Stop();
		}

		if(GameLogic.m_euRaceState == EuRaceState.racing)
		{
			objSnow.SetActiveRecursively(false);
			//在忽略动画事件时,移除AI提前进入视觉内的绑定,防止穿模
			Transform trans = transform.FindChild("horseAiLatest(Clone)");
			if(trans != null)
			{
				// The horse is detached before deactivation so it stays active when this object is
				// switched off.
				trans.parent = null;
			}
			
			enabled = false;
			transform.gameObject.SetActive(false);
		}
	}
}
