/*
 * Shows and hides two popup panels: the reward confirmation and the buy-tool confirmation. Each
 * panel is created from a Resources prefab on its first activation and parented under this object.
 * Hiding a panel deactivates it. On small-screen phones hiding also destroys the panel and unloads
 * unused assets, so the next activation rebuilds it from the prefab; on other devices the hidden
 * instance is kept and reused.
 */
using UnityEngine;

public class CommonLoadUI : MonoBehaviour
{
	public bool bSmallPhone = false;					//是否是小屏手机
	public GameObject objRewardUI;						//奖励UI
	public GameObject objBuyToolConfirmUI;				//购买道具确认信息
	
	/// <summary>
	///  激活奖励UI
	/// </summary>
	public void ActiveRewardUI()
	{
		if(objRewardUI == null)
		{
			objRewardUI = Instantiate(Resources.Load( "UI/RewardConfirmUI", typeof(GameObject) )) as GameObject;

			// Renamed to drop the "(Clone)" suffix that Instantiate appends.
			objRewardUI.name = "RewardConfirmUI";
			objRewardUI.transform.parent = this.transform;
		}
		
		objRewardUI.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// 隐藏奖励UI
	/// </summary>
	public void InactiveRewardUI()
	{
		if(objRewardUI != null)
		{
			objRewardUI.SetActiveRecursively(false);
			DestroyRewardUI();
		}
	}

	/// <summary>
	/// 摧毁奖励界面(小屏)
	/// </summary>
	public void DestroyRewardUI()
	{
		if(bSmallPhone)
		{
			Destroy(objRewardUI);
			// Clearing the field makes the next ActiveRewardUI call instantiate a fresh panel
			// instead of reusing a destroyed one.
			objRewardUI = null;
			Resources.UnloadUnusedAssets();
		}
	}

	#region  Buy Tool  Confirm UI

	/// <summary>
	///  激活购买道具确认UI
	/// </summary>
	public void ActiveBuyToolConfirmUI()
	{
		if(objBuyToolConfirmUI == null)
		{
			objBuyToolConfirmUI = Instantiate(Resources.Load( "UI/BuyToolConfirmUI", typeof(GameObject) )) as GameObject;
			
			objBuyToolConfirmUI.name = "BuyToolConfirmUI";
			objBuyToolConfirmUI.transform.parent = this.transform;
		}
		
		objBuyToolConfirmUI.SetActiveRecursively(true);
	}

	/// <summary>
	/// 隐藏购买道具确认UI
	/// </summary>
	public void InactiveBuyToolConfirmUI()
	{
		if(objBuyToolConfirmUI != null)
		{
			objBuyToolConfirmUI.SetActiveRecursively(false);
			DestroyBuyToolConfirmUI();
		}
	}

	/// <summary>
	/// 摧毁购买道具确认界面(小屏)
	/// </summary>
	public void DestroyBuyToolConfirmUI()
	{
		if(bSmallPhone)
		{
			Destroy(objBuyToolConfirmUI);
			// Cleared so that ActiveBuyToolConfirmUI rebuilds the panel from the prefab next time.
			objBuyToolConfirmUI = null;
			Resources.UnloadUnusedAssets();
		}
	}
	#endregion
}
