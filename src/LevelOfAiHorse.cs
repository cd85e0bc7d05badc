/*
 * Builds a static table of 60 difficulty levels, each listing the AI horses that race in it. The
 * static constructor runs on first use of LevelOfAiHorse and reads the Data/AiData text resource.
 * It adds one HorseData per record to the level named by the record's first field.
 */
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;

//所有难度中，所有Ai信息
public class LevelHorse
{
	public short idLevel;
	public short aiCount;
	public List<HorseData> arrHorseData;

	/// <summary>
	/// aiCount starts at zero, and AddHorse keeps it equal to the list's count.
	/// </summary>
	public LevelHorse(short id)
	{
		idLevel = id;
		aiCount = 0;
		arrHorseData = new List<HorseData>();
	}

	public void AddHorse(HorseData horseData)
	{
		aiCount++;
		arrHorseData.Add(horseData);
	}
}

public static class LevelOfAiHorse
{
	//难度分布为 一起比赛的放置在一起，先排成 0311 0311 0311 [0312 0312] 3232 3232 3232 ... 0312 0312
	public static LevelHorse[] arrLevelHorse;

	static LevelOfAiHorse()
	{
		const int LEVEL_MAX = 60;
		arrLevelHorse = new LevelHorse[LEVEL_MAX];
		
		for(short iIndex = 0; iIndex < LEVEL_MAX; iIndex++)
		{
			arrLevelHorse[iIndex] = new LevelHorse(iIndex);
		}

		//设置信息
		TextAsset textAsset = (TextAsset)Resources.Load("Data/AiData");
		string allText = textAsset.text;
		// The text has already been copied to allText, so the asset can be released.
		Resources.UnloadAsset(textAsset);

		string[] arrAllText = allText.Split('|');
		int iLength = arrAllText.Length;
		
		for (int j = 0; j < iLength; j++)
		{
			string[] arr = arrAllText[j].Split(',');
			// Parsing stops at the first record with an empty first field, such as the empty piece
			// after a trailing '|'.
			if (arr[0].Equals(string.Empty))
			{
				break;
			}
			//难度id - 1表示编号
			float fRunSpeedLimit = float.Parse(arr[3], CultureInfo.InvariantCulture);			
			// These fields, like arr[3] above, parse with the invariant culture, so a '.' decimal
			// point reads the same under any device locale.
			float fStaminaLimit = float.Parse(arr[4], CultureInfo.InvariantCulture);		
			float fInitStamina = float.Parse(arr[5], CultureInfo.InvariantCulture);		
			float fInitSpeed = float.Parse(arr[6], CultureInfo.InvariantCulture);			
			float fInitPower = float.Parse(arr[7], CultureInfo.InvariantCulture);		

			float fStaminaConsume = float.Parse(arr[8], CultureInfo.InvariantCulture);	
			float fSprintConsume = float.Parse(arr[9], CultureInfo.InvariantCulture);		
			float fJumpProbability = float.Parse(arr[10], CultureInfo.InvariantCulture);	
			
			HorseData horseData = new HorseData(fRunSpeedLimit, fStaminaLimit, fInitStamina, fInitSpeed, fInitPower,
			                                    fStaminaConsume, fSprintConsume, fJumpProbability);
			
			// The first field is a 1-based level id, so a record starting with 3 goes to
			// arrLevelHorse[2].
			int iLevelIndex = int.Parse(arr[0]) - 1;
			arrLevelHorse[iLevelIndex].AddHorse(horseData);
		}
	}
}
