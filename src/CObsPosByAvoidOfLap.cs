/*
 * Holds one lap's obstacle data as twelve lists, three per part: obstacle positions plus left and
 * right arm positions. CManageObsPos appends to a part's three lists together, so entry i in each
 * list belongs to the same obstacle. Entries are boxed Vector2 values that are cast back on read.
 */
using UnityEngine;
using System.Collections;

//表示1个圈中的障碍物位置的数据结构
public class CObsPosByAvoidOfLap{

	public ArrayList arrObjOfPartOne;
	public ArrayList arrLeftArmPartOne;
	public ArrayList arrRightArmPartOne;

	public ArrayList arrObjOfPartTwo;
	public ArrayList arrLeftArmPartTwo;
	public ArrayList arrRightArmPartTwo;

	public ArrayList arrObjOfPartThree;
	public ArrayList arrLeftArmPartThree;
	public ArrayList arrRightArmPartThree;

	public ArrayList arrObjOfPartFour;
	public ArrayList arrLeftArmPartFour;
	public ArrayList arrRightArmPartFour;

	public CObsPosByAvoidOfLap()
	{
		arrObjOfPartOne = new ArrayList();
		arrLeftArmPartOne = new ArrayList();
		arrRightArmPartOne = new ArrayList();

		arrObjOfPartTwo = new ArrayList();
		arrLeftArmPartTwo = new ArrayList();
		arrRightArmPartTwo = new ArrayList();

		arrObjOfPartThree = new ArrayList();
		arrLeftArmPartThree = new ArrayList();
		arrRightArmPartThree = new ArrayList();

		arrObjOfPartFour = new ArrayList();
		arrLeftArmPartFour = new ArrayList();
		arrRightArmPartFour = new ArrayList();
	} 
}//
