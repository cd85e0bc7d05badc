/*
 * Loads a per-chapter reward table once, when the class is first used, into two parallel lists of
 * star thresholds and diamond rewards. It then returns the reward for a given chapter and step.
 * Entries are stored flat, three steps per chapter.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡进度宝箱
/// </summary>
public static class LevelStepRewardBox
{
	const int totalStep = 3;
	
	//集星数配置表
	public static List<int> listStarChapterStep = new List<int>();

	//奖励配置表
	public static List<int> listRewardChapterStep = new List<int>();
	
	//从表格加载数据
	static LevelStepRewardBox()
	{
		TextAsset textAsset = ( TextAsset )Resources.Load ( "Data/stepBox");
		string strData = textAsset.text;
		Resources.UnloadAsset(textAsset);
		string[] strArr = strData.Split (new char[]{ '|' });
		
		//跳过空行
		int iMaxLen = strArr.Length - 1;
		
		//拆分内容
		for(int i=0; i<iMaxLen; i++){
			string[] tempTask = strArr[i].Split (new char[]{ ',' });

			// The last '|' segment is never read, and reading stops at the first record with fewer
			// than two fields or an empty first field.
			if(tempTask.Length < 2 || tempTask[0].Equals(string.Empty))
			{
				break;
			}
			
			//通关星星配置
			listStarChapterStep.Add(int.Parse(tempTask[0]));

			//奖励钻石配置
			listRewardChapterStep.Add(int.Parse(tempTask[1]));
		}
	}
	

	/// <summary>
	/// 获取当前进度的钻石奖励
	/// </summary>
	public static int GetRewardOfCurStep(int chapter, int step)
	{
		// An out-of-range chapter or step returns 0. Otherwise the index is chapter × 3 + step, so
		// chapter 2 step 1 reads entry 7. The table must hold three entries per chapter, or the
		// list indexing throws.
		if(chapter < 0 || chapter >= CommonData.m_iTotalChapterCount || step < 0 || step >= totalStep)
		{
			return 0;
		}

		return listRewardChapterStep[chapter * totalStep + step];
	}
}
