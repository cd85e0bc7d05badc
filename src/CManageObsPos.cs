/*
 * Stores, for each lap, obstacle positions together with their left and right arm positions, and
 * finds the nearest stored obstacle ahead of a horse within a view distance. The plane is split
 * into four parts: Add files each obstacle by the signs of x and y and by how close |y| is to 130,
 * and FindNearPosOfObs searches only the requested lap and part. Positions use the horse's x and z
 * as x and y. When nothing qualifies, all three outputs are Vector2.zero, so callers must treat
 * zero as no result.
 */
using UnityEngine;
using System.Collections;

//管理所有的障碍物位置,记录所有AI回避障碍物后最终到达的位置
public class CManageObsPos{
	private CObsPosByAvoidOfLap[] arrAvoidPos;
	private int iLapCount;
	private int nearIndex;
	private Vector2 pos;
	/// <summary>
	/// This is the maximum match distance; a nearest candidate at 14 or more gives no result.
	/// </summary>
	private float viewLength = 14;

	/// <summary>
	/// iLap sets the lap count for this instance, and each lap gets its own empty store.
	/// </summary>
	public CManageObsPos(int iLap)
	{
		arrAvoidPos = new CObsPosByAvoidOfLap[iLap];
		iLapCount = iLap;
		for (int i = 0; i < iLap; i++)
		{
			arrAvoidPos[i] = new CObsPosByAvoidOfLap();
		}
		pos = new Vector2();
	}

	public void Add(int iLapIndex, Vector2 objPos, Vector2 leftArmPos, Vector2 rightArmpos)
	{
		//y轴中线的点分到两遍来算,中线上的点其它两个点都添加
		if (Mathf.Abs(Mathf.Abs(objPos.y) - 130) < 10)
		{
			if (objPos.y > 0)
			{
				arrAvoidPos[iLapIndex].arrObjOfPartTwo.Add(objPos);
				arrAvoidPos[iLapIndex].arrLeftArmPartTwo.Add(leftArmPos);
				arrAvoidPos[iLapIndex].arrRightArmPartTwo.Add(rightArmpos);
			}
			else
			{
				arrAvoidPos[iLapIndex].arrObjOfPartFour.Add(objPos);
				arrAvoidPos[iLapIndex].arrLeftArmPartFour.Add(leftArmPos);
				arrAvoidPos[iLapIndex].arrRightArmPartFour.Add(rightArmpos);
			}
			if (objPos.x > 0)
			{
				arrAvoidPos[iLapIndex].arrObjOfPartOne.Add(objPos);
				arrAvoidPos[iLapIndex].arrLeftArmPartOne.Add(leftArmPos);
				arrAvoidPos[iLapIndex].arrRightArmPartOne.Add(rightArmpos);
			}
			else
			{
				arrAvoidPos[iLapIndex].arrObjOfPartThree.Add(objPos);
				arrAvoidPos[iLapIndex].arrLeftArmPartThree.Add(leftArmPos);
				arrAvoidPos[iLapIndex].arrRightArmPartThree.Add(rightArmpos);
			}
		}
		//x轴中线两端的点全算
		else if (Mathf.Abs(objPos.y) > 130)
		{
			if (objPos.y > 0)
			{
				arrAvoidPos[iLapIndex].arrObjOfPartTwo.Add(objPos);
				arrAvoidPos[iLapIndex].arrLeftArmPartTwo.Add(leftArmPos);
				arrAvoidPos[iLapIndex].arrRightArmPartTwo.Add(rightArmpos);
			}
			else
			{
				arrAvoidPos[iLapIndex].arrObjOfPartFour.Add(objPos);
				arrAvoidPos[iLapIndex].arrLeftArmPartFour.Add(leftArmPos);
				arrAvoidPos[iLapIndex].arrRightArmPartFour.Add(rightArmpos);
			}
		}
		else if (objPos.x > 0)
		{
			arrAvoidPos[iLapIndex].arrObjOfPartOne.Add(objPos);
			arrAvoidPos[iLapIndex].arrLeftArmPartOne.Add(leftArmPos);
			arrAvoidPos[iLapIndex].arrRightArmPartOne.Add(rightArmpos);
		}
		else
		{
			arrAvoidPos[iLapIndex].arrObjOfPartThree.Add(objPos);
			arrAvoidPos[iLapIndex].arrLeftArmPartThree.Add(leftArmPos);
			arrAvoidPos[iLapIndex].arrRightArmPartThree.Add(rightArmpos);
		}
	}

	public Vector2 FindNearPosOfObs(int iLap, int iPart, Vector3 horsePos, out Vector2 leftPos, out Vector2 rightPos)
	{	
		// The horse's z becomes the y of the 2D search point; pos is overwritten on every call.
		pos.x = horsePos.x;
		pos.y = horsePos.z;
		
		if (iLap >= iLapCount || iLap < 0)
		{
			leftPos = Vector2.zero;
			rightPos = Vector2.zero;
			return Vector2.zero;
		}

		ArrayList arrObj = arrAvoidPos[iLap].arrObjOfPartOne;
		ArrayList arrLeftArm = arrAvoidPos[iLap].arrLeftArmPartOne;
		ArrayList arrRightArm = arrAvoidPos[iLap].arrRightArmPartOne;
		
		// Any iPart other than 2, 3 or 4, such as 0, keeps the part one lists but is searched by
		// the angle rule below.
		switch(iPart)
		{
		case 2:
			arrObj = arrAvoidPos[iLap].arrObjOfPartTwo;
			arrLeftArm = arrAvoidPos[iLap].arrLeftArmPartTwo;
			arrRightArm = arrAvoidPos[iLap].arrRightArmPartTwo;
			break;
		case 3:
			arrObj = arrAvoidPos[iLap].arrObjOfPartThree;
			arrLeftArm = arrAvoidPos[iLap].arrLeftArmPartThree;
			arrRightArm = arrAvoidPos[iLap].arrRightArmPartThree;
			break;
		case 4:
			arrObj = arrAvoidPos[iLap].arrObjOfPartFour;
			arrLeftArm = arrAvoidPos[iLap].arrLeftArmPartFour;
			arrRightArm = arrAvoidPos[iLap].arrRightArmPartFour;
			break;
		}
		
		if (iPart == 1)
		{
			nearIndex = FindNearPosOfOne(arrObj, pos);
		}
		else if (iPart == 3)
		{
			nearIndex = FindNearPosOfThree(arrObj, pos);
		}
		else
		{
			nearIndex = FindNearPosOfOtherPart(arrObj, pos);
		}

		if (nearIndex == -1)
		{
			leftPos = Vector2.zero;
			rightPos = Vector2.zero;
			return Vector2.zero;
		}
		
		// Add appends a part's three lists together, so one index gives the obstacle and its own
		// arms.
		leftPos = (Vector2)arrLeftArm[nearIndex]; 
		rightPos = (Vector2)arrRightArm[nearIndex]; 

		return (Vector2)arrObj[nearIndex];
	}

	////////////////////// 在队列数组中找到离目标点最近的 ////////////////////////////////

	int FindNearPosOfOne(ArrayList array, Vector2 targetPos)
	{
		Vector2 pos;
		// 65535 acts as a sentinel: an empty list, or one with no point ahead, leaves it
		// unchanged, which fails the viewLength test and returns -1.
		float minDis = 65535.0f;
		float dis;
		int minIndex = 0;

		for (int i = 0; i < array.Count; ++i)
		{
			pos = (Vector2)array[i];
			// Part one only considers points with y at or above the horse's; with the horse at y
			// 10, a point at y 5 is skipped.
			if (pos.y < targetPos.y)
			{
				continue;
			}

			dis = Vector2.Distance(pos, targetPos);
			if (dis < minDis)
			{
				minDis = dis;
				minIndex = i;
			}
		}
		
		if (minDis < viewLength )
		{
			return minIndex;
		}
		
		return -1;
	}

	int FindNearPosOfThree(ArrayList array, Vector2 targetPos)
	{
		Vector2 pos;
		float minDis = 65535.0f;
		float dis;
		int minIndex = 0;

		for (int i = 0; i < array.Count; ++i)
		{
			pos = (Vector2)array[i];
			// Part three mirrors part one and keeps only points at or below the horse's y.
			if (pos.y > targetPos.y)
			{
				continue;
			}
			
			dis = Vector2.Distance(pos, targetPos);
			if (dis < minDis)
			{
				minDis = dis;
				minIndex = i;
			}
		}
		
		if (minDis < viewLength)
		{
			return minIndex;
		}
		
		return -1;
	}

	int FindNearPosOfOtherPart(ArrayList array, Vector2 targetPos)
	{
		int minIndex = 0;
		float dis;
		float minDis = 65535.0f;
		Vector2 pos;
		float fRad = Quar.CalculateAngle(targetPos.x, targetPos.y);
		
		for (int i = 0; i < array.Count; ++i)
		{
			pos = (Vector2)array[i];

			// Here a point is kept only when its Quar.CalculateAngle value is at least the
			// horse's.
			if (Quar.CalculateAngle(pos.x, pos.y) < fRad)
			{
				continue;
			}
			
			dis = Vector2.Distance(pos, targetPos);
			if (dis < minDis)
			{
				minDis = dis;
				minIndex = i;
			}
		}
		
		if (minDis < viewLength)
		{
			return minIndex;
		}
		
		return -1;
	}
}//
