/*
 * Loads the level configuration table into Level structs and builds the text for each level's
 * three tasks. LevelInformation.Init must run before any getter. It parses each '|' record into a
 * Level, turning 1-based table indices into 0-based ones and table codes into enums, and fills two
 * description tables indexed by task type. The Desc getters return configuration text with the
 * task parameter appended. The plain getters return shorter in-race text and append the parameter
 * only for the ranking task. A task type below zero means the slot has no task.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// One level's configuration; the constructor fills every field once from table values.
/// </summary>
public struct Level
{
	public string strLevelName;						//赛场名称
	public string strSiteName;						//关卡名称
	public short sUnlockStarCount;					//解锁所需最低星级数

	public short sIndexScence;						//场景数据
	public short sIndexSky;							//天空和地面的内容
	public bool bExistTree;							//是否有树
	public bool bSnowing;							//是否下雪
	public EuSiteType euSite;						//赛场类型
	public short sMatchLength;						//单位赛程
	public short sPersonCount;						//参赛人员

	public EuTaskType euTaskOne;					//	第一种任务
	public EuTaskType euTaskTwo;					//第二种任务
	public EuTaskType euTaskThree;					//第三种任务
	public short sParamTaskOne;						//任务一需求参数
	public short sParamTaskTwo;						//任务二需求参数
	public short sParamTaskThree;					//任务三需求参数
	public short sRewardOne;						//任务一奖励金币
	public short sRewardTwo;						//任务二奖励金币
	public short sRewardThree;						//任务三奖励金币

	public EuFirstWinTool euFirstWinTool;			//首次赢用以赠送的道具
	public short sToolCount;						//赠送道具数量
	public float fADTime;						//出现广告的时间

	public Level(short unlockStarCount,
	             string levelName, string siteName, 
	             short scenceIndex, short skyIndex, short isExistTree, short isSnowing,
	             EuSiteType site, short mathcLength, short personCount, 
	             EuTaskType taskOne, short paramOne, EuTaskType taskTwo, short paramTwo, EuTaskType taskThree, short paramThree,
	             short rewardOne, short rewardTwo, short rewardThree,
	             EuFirstWinTool	tool, short count, float adTime)
	{
		sUnlockStarCount = unlockStarCount;
		
		strLevelName = levelName;
		strSiteName = siteName;
		
		//索引转换
		sIndexScence = scenceIndex = (short)(scenceIndex - 1);
		// Scene and sky indices arrive 1-based from the table and are stored 0-based (scene on the
		// line above, sky here). A table value of 3 gives index 2, and a blank cell read as 0
		// gives -1.
		sIndexSky = skyIndex = (short)(skyIndex - 1);
		// Table code 2 means yes; any other value, including a blank cell read as 0, means no.
		if(isExistTree == 2)
		{
			bExistTree = true;
		}
		else		//==1
		{
			bExistTree = false;
		}
		
		if(isSnowing == 2)
		{
			bSnowing = true;
		}
		else		//==1
		{
			bSnowing = false;
		}
		
		euSite = site;
		sMatchLength = mathcLength;
		// Screen.width is read when the level is built. On screens narrower than 500 pixels, more
		// than five racers is cut to three: 6 racers at 480 wide becomes 3, while 5 racers stays
		// 5.
		if( (Screen.width < 500) && (personCount > 5) ){
			personCount = 3;
		}
		sPersonCount = personCount;
		
		euTaskOne = taskOne;
		sParamTaskOne = paramOne;
		euTaskTwo = taskTwo;
		sParamTaskTwo = paramTwo;
		euTaskThree = taskThree;
		sParamTaskThree = paramThree;
		
		sRewardOne = rewardOne;
		sRewardTwo = rewardTwo;
		sRewardThree = rewardThree;
		
		euFirstWinTool = tool;
		sToolCount = count;
		fADTime = adTime;
	}
}

/// <summary>
/// Static store of all levels; the arrLevel index is the level number that the getters take.
/// </summary>
public class LevelInformation
{
	//关卡信息
	public static Level[] arrLevel;
	//任务描述(配置信息)
	private static string[] arrTaskDesc;
	//任务描述(比赛过程中)
	private static string[] arrGamingTaskDesc;

	//从表格加载数据
	// Use this for initialization
	public static void Init()
	{
		// Sized by the configured level count. Table records beyond that count are ignored, and
		// missing records leave default Level entries.
		arrLevel = new Level[CommonData.m_iTotalLevelCount];
		TextAsset textAsset = ( TextAsset )Resources.Load ( "Data/LevelTaskInfo" );
		string strData = textAsset.text;
		Resources.UnloadAsset(textAsset);
		string[] strArr = strData.Split (new char[]{ '|' });
		
		//跳过空行
		int iMaxLen = strArr.Length;
		if(iMaxLen > CommonData.m_iTotalLevelCount)
		{
			iMaxLen = CommonData.m_iTotalLevelCount;
		}
		
		// "0" is substituted for blank cells so every numeric parse succeeds.
		string zero = string.Empty + 0;
		EuFirstWinTool euFirst = EuFirstWinTool.enum_tool_null;
		short sBase;
		
		//拆分内容
		for(int i=0; i<iMaxLen; i++){
			string[] tempTask = strArr[i].Split (new char[]{ ',' });
			for(int j=0; j<tempTask.Length; j++){
				//将空内容的地方置为0
				if(tempTask[j].Equals(string.Empty)){
					tempTask[j] = zero;
				}
			}
			
			//首次奖励道具重置
			sBase = short.Parse(tempTask[19]);		
			// Column 19 offsets tool codes by 7. Code 9 becomes (EuFirstWinTool)2, while any code
			// below 7, including a blank cell, gives enum_tool_null.
			sBase = (short)(sBase - 7);
			if(sBase < 0){
				euFirst = EuFirstWinTool.enum_tool_null;
			}
			else{
				euFirst = (EuFirstWinTool)sBase;
			}
			
			// Each record needs at least 22 fields, or the indexing throws. Field order: 0 unlock
			// stars, 1–2 names, 3–6 scene, sky, tree and snow, 7 site type, 8 length, 9 racers,
			// 10–15 task type and parameter pairs, 16–18 coin rewards, 19 tool, 20 tool count, 21
			// ad time. Task type codes are shifted down by one, so a code of 0 or a blank cell
			// gives -1, which the getters treat as no task.
			arrLevel[i] = new Level(
				short.Parse(tempTask[0]),			//解锁所需星星数
				tempTask[1].ToString(), 
				tempTask[2].ToString(),				//赛场及关卡名称
				
				short.Parse(tempTask[3]),			//场景数据
				short.Parse(tempTask[4]),			//天空数据
				short.Parse(tempTask[5]),			//树
				short.Parse(tempTask[6]),			//雪
				(EuSiteType)(int.Parse(tempTask[7])), 	//赛场类型
				short.Parse(tempTask[8]),			//赛场长度
				short.Parse(tempTask[9]),			//参赛人员个数
				
				(EuTaskType)(short.Parse(tempTask[10])-1),		//第一种任务
				short.Parse(tempTask[11]),			//任务一参数
				(EuTaskType)(short.Parse(tempTask[12])-1),		//第二种任务
				short.Parse(tempTask[13]),			//任务二参数
				(EuTaskType)(short.Parse(tempTask[14])-1),		//第三种任务
				short.Parse(tempTask[15]),			//任务三参数
				
				short.Parse(tempTask[16]),			//任务一奖励金币数
				short.Parse(tempTask[17]),			//任务二奖励金币数
				short.Parse(tempTask[18]),			//任务三奖励金币数
				
				euFirst,							//赠送道具类型
				short.Parse(tempTask[20]),			//赠送道具数量
				float.Parse(tempTask[21], CultureInfo.InvariantCulture));			//出现广告的时间
		}
		
		// Eight slots indexed by EuTaskType value, so every task type used in the table must be
		// below 8.
		int iLen = 8;
		arrTaskDesc = new string[iLen];
		arrTaskDesc[ (int)EuTaskType.enum_tasktype_racecompletion ] = "Complete a full race";
		arrTaskDesc[ (int)EuTaskType.enum_tasktype_makefault ] = "Across the barriers ";
		arrTaskDesc[ (int)EuTaskType.enum_tasktype_collectcoins ] = "Collect coins  ";
		arrTaskDesc[ (int)EuTaskType.enum_tasktype_getspeedup ] = "Gain speed up tools ";
		arrTaskDesc[ (int)EuTaskType.enum_tasktype_completeontime ] = "Complete the race within ";
		arrTaskDesc[ (int)EuTaskType.enum_tasktype_rankonline ] = "Get the top ";
		arrTaskDesc[ (int)EuTaskType.enum_tasktype_overcomefault ] = "Across all the barriers";
		arrTaskDesc[ (int)EuTaskType.enum_tasktype_fullscore ] = "Excellent across the barrier ";
		
		// Parallel table of the shorter texts shown while racing.
		arrGamingTaskDesc = new string[iLen];
		arrGamingTaskDesc[ (int)EuTaskType.enum_tasktype_racecompletion ] 	= "Race completed";
		arrGamingTaskDesc[ (int)EuTaskType.enum_tasktype_makefault ] 		= "Cross barriers ";
		arrGamingTaskDesc[ (int)EuTaskType.enum_tasktype_collectcoins ] 	= "Collect coins  ";
		arrGamingTaskDesc[ (int)EuTaskType.enum_tasktype_getspeedup ] 		= "Gain speed up tools ";
		arrGamingTaskDesc[ (int)EuTaskType.enum_tasktype_completeontime ] 	= "Completed in ";
		arrGamingTaskDesc[ (int)EuTaskType.enum_tasktype_rankonline ] 		= "Rank top ";
		arrGamingTaskDesc[ (int)EuTaskType.enum_tasktype_overcomefault ] 	= "Across all the barriers";
		arrGamingTaskDesc[ (int)EuTaskType.enum_tasktype_fullscore ] 		= "Excellent cross ";
	}
	
	/// <summary>
	/// 获取任务一描述
	/// </summary>
	public static string GetTaskOneDesc(int levelNum)
	{
		// Returns null, not an empty string, when the slot has no task. Example: completeontime
		// with parameter 90 gives "Complete the race within 90s"; a parameter of 0 returns the
		// bare text.
		int iType = (int)( arrLevel[levelNum].euTaskOne );
		
		//无任务
		if( iType < 0 )
		{
			return null;
		}
		
		//存在任务参数
		if(arrLevel[levelNum].sParamTaskOne > 0)
		{
			//特殊任务
			if(arrLevel[levelNum].euTaskOne == EuTaskType.enum_tasktype_completeontime)
			{
				return arrTaskDesc[iType] + arrLevel[levelNum].sParamTaskOne + "s";
			}
			
			return arrTaskDesc[iType] + arrLevel[levelNum].sParamTaskOne;
		}
		
		return arrTaskDesc[iType];
	}
	
	/// <summary>
	/// 获取任务一(比赛进度中)
	/// </summary>
	public static string GetTaskOne(int levelNum)
	{
		// Unlike GetTaskOneDesc, returns string.Empty when there is no task and appends the
		// parameter only for the ranking task, e.g. "Rank top 3".
		int iType = (int)arrLevel[levelNum].euTaskOne;
		
		if(iType < 0)
		{
			return string.Empty;
		}
		
		if(iType == (int)EuTaskType.enum_tasktype_rankonline)
		{
			return arrGamingTaskDesc[iType] + arrLevel[levelNum].sParamTaskOne;
		}

		return arrGamingTaskDesc[iType];
	}
	
	/// <summary>
	/// 获取任务二(比赛进度中)
	/// </summary>
	public static string GetTaskTwo(int levelNum)
	{
		// Same rules as GetTaskOne, applied to the second task slot and its parameter.
		int iType = (int)arrLevel[levelNum].euTaskTwo;

		if(iType < 0)
		{
			return string.Empty;
		}

		if(iType == (int)EuTaskType.enum_tasktype_rankonline)
		{
			return arrGamingTaskDesc[iType] + arrLevel[levelNum].sParamTaskTwo;
		}
		
		return arrGamingTaskDesc[iType];
	}
	
	/// <summary>
	/// 获取任务三(比赛进度中)
	/// </summary>
	public static string GetTaskThree(int levelNum)
	{
		// Same rules as GetTaskOne, applied to the third task slot and its parameter.
		int iType = (int)arrLevel[levelNum].euTaskThree;

		if(iType < 0)
		{
			return string.Empty;
		}

		if(iType == (int)EuTaskType.enum_tasktype_rankonline)
		{
			return arrGamingTaskDesc[iType] + arrLevel[levelNum].sParamTaskThree;
		}

		return arrGamingTaskDesc[iType];
	}

	/// <summary>
	/// 获取任务二描述
	/// </summary>
	public static string GetTaskTwoDesc(int levelNum)
	{
		// Same rules as GetTaskOneDesc, applied to the second slot, including the null result and
		// the "s" suffix for timed tasks.
		int iType = (int)( arrLevel[levelNum].euTaskTwo );
		
		//无任务
		if( iType < 0 )
		{
			return null;
		}
		
		//存在任务参数
		if(arrLevel[levelNum].sParamTaskTwo > 0)
		{
			//特殊任务
			if(arrLevel[levelNum].euTaskTwo == EuTaskType.enum_tasktype_completeontime)
			{
				return arrTaskDesc[iType] + arrLevel[levelNum].sParamTaskTwo + "s";
			}
			
			return arrTaskDesc[iType] + arrLevel[levelNum].sParamTaskTwo;
		}
		
		return arrTaskDesc[iType];
	}

	/// <summary>
	/// 获取任务三描述
	/// </summary>
	public static string GetTaskThreeDesc(int levelNum)
	{
		// Same rules as GetTaskOneDesc, applied to the third slot and its parameter.
		int iType = (int)( arrLevel[levelNum].euTaskThree );
		
		//无任务
		if( iType < 0 )
		{
			return null;
		}
		
		//存在任务参数
		if(arrLevel[levelNum].sParamTaskThree > 0)
		{
			//特殊任务
			if(arrLevel[levelNum].euTaskThree == EuTaskType.enum_tasktype_completeontime)
			{
				return arrTaskDesc[iType] + arrLevel[levelNum].sParamTaskThree + "s";
			}
			
			return arrTaskDesc[iType] + arrLevel[levelNum].sParamTaskThree;
		}
		
		return arrTaskDesc[iType];
	}
}
