/*
 * Keeps a running race order for the AI horses plus the player, who sits at index
 * CommonData.m_AiCount of the horse arrays. Start picks a sorting routine from the level's track
 * type. While racing, Update re-sorts m_arrRank every half second and, every frame, writes each
 * slot's 1-based position into that horse's m_iRank and into the static m_iPlayerRank. Line tracks
 * order by total distance run; other tracks order by lap, then m_iPart, then a position
 * comparison.
 */
using UnityEngine;




//This class provides mainly the functions that calculate the current rank in driving
public class GameRank : MonoBehaviour {

	private delegate void DelegateRank();		//define the delegate of rank

	/// <summary>
	/// Holds horse indices with slot 0 as the leader; sized m_AiCount+1 so the player's index fits
	/// as the last entry.
	/// </summary>
	private int[] m_arrRank;					//save the current order of ranking

	public static int m_iPlayerRank;			//store the current player rank

	private DelegateRank delegateRank;			//the pointer to the function
	
	/// <summary>
	/// Seconds left until the next re-sort; reset to 0.5 after each sort.
	/// </summary>
	private float RankTime=0.5f;				//rank time
	
	// Use this for initialization
	void Start () {
		m_iPlayerRank=0;
		m_arrRank=new int[CommonData.m_AiCount+1];
		//get all of the rank data
		for(int i=0;i<=CommonData.m_AiCount;i++)
		{
			// Starts as the identity order, since the insertion sorts rely on each index appearing
			// exactly once.
			m_arrRank[i]=i;
		}

		switch (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite)
		{
		case EuSiteType.enum_sitetype_line:
		case EuSiteType.enum_sitetype_lineAI:
			delegateRank=RankInLineSite;
			break;
		case EuSiteType.enum_sitetype_ring:
			delegateRank=Rank;
			break;
		default:
			delegateRank=Rank;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(GameLogic.m_euRaceState==EuRaceState.racePause)return;
		if(GameLogic.m_euRaceState==EuRaceState.racing)//when the player is racing
		{
			// Only the racing state counts down and ranks; paused returns early and other states
			// leave ranks unchanged.
			RankTime-=Time.deltaTime;
			if(RankTime<0)
			{
				delegateRank();
				RankTime=0.5f;
			}
			for(int i=0;i<=CommonData.m_AiCount;i++)
			{
				// Index m_AiCount is the player, so the slot holding it gives the player's rank.
				if(m_arrRank[i]==CommonData.m_AiCount)m_iPlayerRank=i+1;
				GameLogic.instance.m_InstanHorse.m_arrHorse[m_arrRank[i]].m_iRank=i+1;
			}
		}
	}

	/// <summary>
	/// 計算排名於線型賽道
	/// </summary>
	void RankInLineSite()
	{
		// Insertion sort on m_fTotalRunLength, largest first; with >= a tied horse stays behind
		// the one already ahead. Example: order [0,1] with lengths 10 and 30, holding 1, 10>=30
		// fails, 0 shifts to slot 1, j reaches -1, result [1,0].
		int j;
		int nNumHold=0;
		for(int i=1;i<=CommonData.m_AiCount;i++)
		{
			nNumHold=m_arrRank[i];
			for(j=i-1;j>=0;j--)
			{
				if(GameLogic.instance.m_InstanHorse.m_arrHorse[m_arrRank[j]].m_fTotalRunLength>=GameLogic.instance.m_InstanHorse.m_arrHorse[nNumHold].m_fTotalRunLength)
				{
					break;
				}
				else
				{
					m_arrRank[j+1]=m_arrRank[j];
				}
			}
			m_arrRank[j+1]=nNumHold;
		}
	}
	//計算排名於環型賽道
	void Rank()
	{
		// Same insertion sort, keyed on m_iLapCount then m_iPart, higher first, with ComparePos
		// breaking ties of equal lap and part; the held horse moves up only past horses that are
		// behind it.
		int j;
		int nNumHold=0;
		int nPart=0;
		int ipart=0;
		for(int i=1;i<=CommonData.m_AiCount;i++)
		{
			nNumHold=m_arrRank[i];
			ipart=GameLogic.instance.m_InstanHorse.m_arrHorse[m_arrRank[i]].m_iPart;
			for(j=i-1;j>=0;j--)
			{
				if(GameLogic.instance.m_InstanHorse.m_arrHorse[m_arrRank[j]].m_iLapCount>GameLogic.instance.m_InstanHorse.m_arrHorse[nNumHold].m_iLapCount)
				{
					break;
				}
				else if(GameLogic.instance.m_InstanHorse.m_arrHorse[m_arrRank[j]].m_iLapCount<GameLogic.instance.m_InstanHorse.m_arrHorse[nNumHold].m_iLapCount)
				{
					m_arrRank[j+1]=m_arrRank[j];
				}
				else
				{
					nPart=GameLogic.instance.m_InstanHorse.m_arrHorse[m_arrRank[j]].m_iPart;
					if(nPart>ipart)break;
					else if(nPart<ipart)
					{
						m_arrRank[j+1]=m_arrRank[j];
					}
					else
					{
						// ComparePos returns 0 when the horse at j is not ahead of the held horse,
						// so that horse shifts down a slot.
						if(ComparePos(GameLogic.instance.m_InstanHorse.m_arrHorsePos[m_arrRank[j]],GameLogic.instance.m_InstanHorse.m_arrHorsePos[nNumHold],nPart)==0)
						{
							m_arrRank[j+1]=m_arrRank[j];
						}
						else break;
					}
				}
			}
			m_arrRank[j+1]=nNumHold;
		}
	}

	//計算於左下角的第二象限
	int DivisionPartTwo(Transform ts)
	{
		// Returns -1 for positive x with z below 218, 1 for negative x with z below 218, and 0
		// otherwise.
		if(ts.position.x>0 && ts.position.z<218)
		{
			return -1;
		}
		else if(ts.position.x<0)
		{
			if(ts.position.z<218)
			{
				return 1;
			}
		}
		return 0;
	}

	//計算於左下角的第四象限
	int DivisionPartFour(Transform ts)
	{
		// Returns 1 for positive x with z above -218, -1 for negative x with z above -218, and 0
		// otherwise.
		if(ts.position.x>0 && ts.position.z>-218)
		{
			return 1;
		}
		else if(ts.position.x<0)
		{
			if(ts.position.z>-218)
			{
				return -1;
			}
		}
		return 0;
	}

	//判斷目前兩個玩家位置誰領先
	//tsOne 為目前玩家的座標，tsTwo為目前比較排序玩家的座標
	//part為當前玩家所在象限
	//回傳1為tsOne領先tsTwo，否則為0
	int ComparePos(Transform tsOne,Transform tsTwo,int part)
	{
		float angelOne=0;float angelTwo=0;
		// Part 1 puts tsOne behind when its z is smaller, part 3 when its z is larger; parts 2 and
		// 4 compare Quar.CalculateAngle results with the larger ahead; any other part, or no
		// rejection, returns 1.
		switch(part)
		{
		case 1:
			if(tsOne.position.z<tsTwo.position.z)return 0;
			break;
		case 2:
			angelOne=Quar.CalculateAngle(tsOne.position.x,tsOne.position.z);
			angelTwo=Quar.CalculateAngle(tsTwo.position.x,tsTwo.position.z);
			if(angelOne>angelTwo)return 1;
			else return 0;
		case 3:
			if(tsOne.position.z>tsTwo.position.z)return 0;
			break;
		case 4:
			angelOne=Quar.CalculateAngle(tsOne.position.x,tsOne.position.z);
			angelTwo=Quar.CalculateAngle(tsTwo.position.x,tsTwo.position.z);
			if(angelOne>angelTwo)return 1;
			else return 0;
		}	
		return 1;
	}

	//計算目前物件的象限
	//只回傳1234的象限
	int Part(Transform ts)
	{
		// Bands by z: above 130 is part 2, below -130 is part 4, and between them x decides,
		// positive giving 1 and zero or negative giving 3.
		if(ts.position.z>130)
		{
			return 2;
		}
		else if(ts.position.z<-130)
		{
			return 4;
		}
		else if(ts.position.x>0)
		{
			return 1;
		}
		else
		{
			return 3;
		}
		
	}
}
