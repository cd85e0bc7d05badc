/*
 * Shows a reward as "x" plus the amount (50 gives "x50"), then hides its object tree one second
 * later.
 */
using UnityEngine;

public class RewardUI : MonoBehaviour {

	public GUIText textReward;

	public void SetRewardText(int reward){
		textReward.text = "x"+reward.ToString();
		
		Invoke("DisableGameObject", 1.0f);
	}
	
	void DisableGameObject(){
		gameObject.SetActiveRecursively(false);
	}
}
