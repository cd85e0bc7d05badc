/*
 * Pools instances of one prefab loaded from Resources. Push deactivates an instance and stores it,
 * and Pop reactivates the most recently stored one, or makes a new copy when the list is empty.
 * For the wood-wall path, pooling is bypassed: Push destroys the instance and Pop always
 * instantiates.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 道具回收池类
 * */
public class CToolPool
{
	public  List<GameObject> list;           //存放回收的道具实例列表
	/// <summary>
	/// Kept equal to list.Count - 1, because Push and Pop change both together; -1 means the list
	/// is empty.
	/// </summary>
	public  int iCurIndex;                   //当前回收的道具下标，如果没有回收到，则是-1
	public  Object oPreTool;                 //道具模型|贴图原型

	private bool bWood = false;
	private string wood = "Tool/ObstacleWoodWall";

	public CToolPool(string strPath)
	{
		if(wood.Equals(strPath))
		{
			bWood = true;
		}

		list = new List<GameObject>();
		iCurIndex = -1;
		oPreTool = Resources.Load(strPath, typeof(GameObject));
	}

	public void Push(ref GameObject tmpObs)
	{
		if(bWood)
		{
			Object.Destroy(tmpObs);
			// The ref parameter lets the caller's variable be cleared, so it no longer points at
			// the destroyed object.
			tmpObs = null;
		}
		else
		{
			tmpObs.SetActiveRecursively(false);
			list.Add(tmpObs);
			iCurIndex ++;
		}
	}

	public GameObject Pop()
	{
		if(bWood)
		{
			return GameObject.Instantiate(oPreTool) as GameObject;
		}
		if (iCurIndex >= 0)
		{
			GameObject tmpGo = list[iCurIndex];
			tmpGo.SetActiveRecursively(true);
			list.RemoveAt(iCurIndex);
			iCurIndex --;
			return tmpGo;
		}
		else
		{
			return GameObject.Instantiate(oPreTool) as GameObject;
		}
	}

}
