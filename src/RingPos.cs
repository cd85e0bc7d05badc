/*
 * Samples six marker children around a ring to build two flat tables of x, z positions. Awake
 * turns this object about y in 69 steps of 2.647 degrees and reads the six markers' world
 * positions after each turn. It then mirrors its z position and repeats from 180 degrees for the
 * bottom table, and leaves the object in that last mirrored, rotated pose.
 */
using System;
using UnityEngine;

/// <summary>
/// 说明：将内圈星星的位置信息记录到 arrPointRingTop, arrPointRingBottom 的数组中，两个数组内部的整体结构一样，
/// 将轨道内部的星星按照1-6编号，共69列，每列6个星星，依次加入数组arrPointRingTop，arrPointRingBottom中，
/// 每个星星坐标记录两个值，先记录X值，再记录Z值，如下：
/// X1 Z1 X2 Z2 ... X6 Z6   X1 Z1 ... X6 Z6   ...   X1 Z1 ... X6 Z6
/// 第一列                  第二列                  第六十九列
/// for语句中 iRound变量表示列数, iSingleRound变量表示每列中星星的编号
/// </summary>


public class RingPos : MonoBehaviour
{
	private Transform[] arrPoint;
	public float[] arrPointRingTop;					//Top环 内圈星星位置 arrPointRingTop
	public float[] arrPointRingBottom;				//Bottom环						 
	public int length;								//总元素个数

	void Awake()
	{
		arrPoint = new Transform[6];

		// Enumerating the Transform visits direct children only; a marker not found here leaves
		// its slot null.
		foreach(Transform child in GetComponent<Transform>())
		{
			if(child.name.Equals("1"))
			{
				arrPoint[0] = child;
				continue;
			}
			if(child.name.Equals("2"))
			{
				arrPoint[1] = child;
				continue;
			}
			if(child.name.Equals("3"))
			{
				arrPoint[2] = child;
				continue;
			}
			if(child.name.Equals("4"))
			{
				arrPoint[3] = child;
				continue;
			}
			if(child.name.Equals("5"))
			{
				arrPoint[4] = child;
				continue;
			}
			if(child.name.Equals("6"))
			{
				arrPoint[5] = child;
				continue;
			}
		}

		// 69 columns of 6 points with 2 floats each give 828 entries.
		length = 69 * 12;
		arrPointRingTop = new float[length];

		for(int iRound = 0; iRound < 69; ++iRound)
		{
			this.transform.rotation = Quaternion.Euler(new Vector3(0, iRound * -2.647F, 0));

			for(int iSingleRound = 0; iSingleRound < 6; ++iSingleRound)
			{
				// Column 10, point 3 (iSingleRound 2) starts at 10*12 + 4 = 124, with x at 124 and
				// z at 125.
				int iIndex = iRound * 6 * 2 + iSingleRound * 2;
				arrPointRingTop[iIndex] = arrPoint[iSingleRound].position.x;
				arrPointRingTop[iIndex + 1] = arrPoint[iSingleRound].position.z;
			}
		}

		// The bottom table is read with the object's z position negated, so its positions come
		// from the mirrored side.
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z * -1.0f);
		arrPointRingBottom = new float[length];

		for(int iRound = 0; iRound < 69; ++iRound)
		{
			// Each bottom column uses the matching top column's angle plus 180 degrees.
			this.transform.rotation = Quaternion.Euler(new Vector3(0, 180 - iRound * 2.647F, 0));
			
			for(int iSingleRound = 0; iSingleRound < 6; ++iSingleRound)
			{
				int iIndex = iRound * 6 * 2 + iSingleRound * 2;
				arrPointRingBottom[iIndex] = arrPoint[iSingleRound].position.x;
				arrPointRingBottom[iIndex + 1] = arrPoint[iSingleRound].position.z;
			}
		}
	}
}
