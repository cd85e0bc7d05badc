/*
 * Holds five parallel daily-task tables (type, target, reward, text) and decides whether any task
 * can be claimed. It reads each task's progress and claim state from CFileData, and may write the
 * claim state back.
 */
using UnityEngine;

public class CDailyTask {

	public static EmTaskType[] arrTaskType;
	public static int[] arrTaskParams;
	public static int[] arrTaskReward;
	public static string[] arrTaskDesc;
	
	static CDailyTask(){
		arrTaskType = new EmTaskType[5];
		arrTaskParams = new int[5] {5, 1, 1, 100, 50};
		arrTaskReward = new int[5] {200, 200, 200, 200, 200};
		arrTaskDesc = new string[5]{
			"Complete level 5 times",
			"Update horse equipment once",
			"Get a new level rating",
			"Collect 100 coins in the bonus level",
			"50 perfect jump rail"
		};
		
		for(int i=0;i<5;i++){
			// Slot i gets enum value i+1, e.g. slot 0 maps to (EmTaskType)1, so the enum order
			// must match these tables.
			arrTaskType[i] = (EmTaskType)(i+1);
		}
	}
	
	public static bool CheckDailyTaskState(){
		int value;
		bool bClaim = false;
		for(int i=0;i<5;i++){
			value = CFileData.GetValueOfTaskType(arrTaskType[i]);
			// Only a claim state of 0 is raised to 1. For example, target 5 with progress 5 flips
			// 0 to 1, and any other existing state is left as is.
			if(CFileData.GetValueOfTaskType(arrTaskType[i]) >= arrTaskParams[i]
				&& CFileData.arrResultClaimTask[i] == 0){
				CFileData.arrResultClaimTask[i] = 1;		//进度为1表明满足条件领取菜单
			}
			if(CFileData.arrResultClaimTask[i] == 1){		//只要某个任务完成，就显示“！”
				bClaim = true;
			}
		}
		return bClaim;
	}
}
