/*
 * Thins out the trees under this object at scene start. The share of trees kept depends on the
 * horse count and the level. A boolean mask is built and shuffled, and then each tree is kept or
 * destroyed, or in scene index 4 swapped for a random leafless tree.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomActiveTree : MonoBehaviour 
{
	int nTotalTree;

	void Awake()
	{
		//物体上不存在树，则跳过该函数。
		if( LevelInformation.arrLevel[ ChooseLevel.m_iLevelNum ].bExistTree )
		{

			// The kept share falls by 0.15 per horse, with a floor of 0.2: 4 horses give 0.4, and
			// 6 give -0.1, which becomes 0.2. Every sixth level (m_iLevelNum 5, 11, ...) uses 0.1
			// instead.
			float fPercent = 1f - CommonData.m_iHorseCount * 0.15f;
			fPercent = fPercent < 0.2f ? 0.2f : fPercent;
			if( ( ChooseLevel.m_iLevelNum + 1 ) % 6 == 0 )
			{
				fPercent = 0.1f;
			}

			DisableOrReplaceTree( fPercent );
		} 
		else 
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void DisableOrReplaceTree(float percent)
	{
		nTotalTree = 0;
		string strTemp = "shu";
		List<GameObject> objChildList = new List<GameObject>();
		// GetComponentInChildren returns this object's own Transform, so only direct children
		// whose names start with the prefix are collected.
		foreach (Transform child in gameObject.GetComponentInChildren<Transform>())
		{
			if( child.gameObject.name.StartsWith( strTemp, System.StringComparison.Ordinal ) )
			{
				objChildList.Add(child.gameObject);
				nTotalTree++;
			}
		}
		
		bool[] arrTree = new bool[nTotalTree];
		{	//设置树木的显示方式，true显示，false不显示
			// The first floor(total × percent) entries are set to true: 10 trees at 0.4 keep 4.
			int nTempTree = (int)(nTotalTree * percent);
			for( int i = 0; i < nTotalTree; i ++ )
			{
				arrTree[i] = false;
				if( i < nTempTree )
				{
					arrTree[i] = true;
				}
				else
				{
					arrTree[i] = false;
				}
			}
			
			//从0-nTotalTree中，随机选择nTotalTree*50%次，交换数据，使树木的显示随机。
			nTempTree = (int)( 0.5f * nTotalTree );
			for ( int i = 0; i < nTempTree; i ++ )
			{
				// Each pass swaps a random entry with entry 0. Range excludes its upper bound, so
				// every index it returns is valid.
				int nRandomIndex = Random.Range(0,nTotalTree);
				bool bTempShow = arrTree[nRandomIndex];
				arrTree[nRandomIndex] = arrTree[0];
				arrTree[0] = bTempShow;
			}
			
			//disable or destroy tree.

			if( LevelInformation.arrLevel[ ChooseLevel.m_iLevelNum ].sIndexScence != 4 )
			{
				for (int i = 0; i < nTotalTree; i++) 
				{
					if( true == arrTree[i] )
					{
						objChildList[i].SetActiveRecursively(true);
					}
					else
					{
                        UnityEngine.Object.Destroy(objChildList[i]);
					}
				}
				
			}
			else
			{ 
				Object[] arrTreeObjects = new Object[3];
				arrTreeObjects[0] = Resources.Load("treeNoLeaves/tree1", typeof(GameObject) );
				arrTreeObjects[1] = Resources.Load("treeNoLeaves/tree2", typeof(GameObject) );
				arrTreeObjects[2] = Resources.Load("treeNoLeaves/tree3", typeof(GameObject) );
				
				GameObject[] objTree = new GameObject[nTotalTree];
				
				GameObject objTreeParent = new GameObject( "TreeParent" );
				objTreeParent.isStatic = true;
				
				// Hidden replacements are destroyed right after they are created. With zero trees,
				// only the empty static parent is made.
				for (int i = 0; i < nTotalTree; i++) 
				{
					objTree[i] = UnityEngine.Object.Instantiate( arrTreeObjects[Random.Range(0,3)] ) as GameObject; 
					objTree[i].transform.parent = objTreeParent.transform;
					if( true == arrTree[i] )
					{
						objTree[i].SetActiveRecursively(true);
						objTree[i].transform.position = objChildList[i].transform.position;
						objTree[i].transform.eulerAngles = objChildList[i].transform.eulerAngles;
						objTree[i].isStatic	= true;
					}
					else
					{
						UnityEngine.Object.Destroy(objTree[i]);
					}
					
					//不管树木是否显示，都销毁旧树。
					UnityEngine.Object.Destroy(objChildList[i]);
				}
			}
		}
	}
	
}
