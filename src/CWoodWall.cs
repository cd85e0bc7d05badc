/*
 * A wood wall that falls when an object on layer 26 or 21 hits it. It plays its fall animation
 * once and resets after 5 seconds or when it becomes invisible, restoring the local rotation and
 * position saved in Awake. A repeating check also resets the wall and hides it once its parent
 * goes inactive.
 */
using UnityEngine;


public class CWoodWall : BaseEquipment 
{
	private GameObject oAvoidFlag;
	private Vector3 vtEulerAngleWall;
	private Vector3 vtLocalPosWall;
	private string strWoodWallDownAnimName = "WoodFallDown";
	private bool bPlayAnim = true;

	// Use this for initialization
	void Awake () 
	{
		oAvoidFlag = transform.FindChild("AvoidFlag").gameObject;
		vtEulerAngleWall = transform.localEulerAngles;
		vtLocalPosWall = transform.localPosition;
		// First check comes after 5 seconds, then one every 2 seconds.
		InvokeRepeating("CheckParentState",5.0f,2.0f);
	}
	
	private void CheckParentState()
	{
		// A wall with no parent is never hidden by this check.
		if(null != transform.parent && false == transform.parent.gameObject.active)
		{
			animation.Stop();
			bPlayAnim = true;
			transform.localEulerAngles = vtEulerAngleWall;
			transform.localPosition = vtLocalPosWall;
			gameObject.SetActiveRecursively(false);
		}
	}
	

	void OnCollisionEnter(Collision other) 
	{
		if(other.gameObject.layer == 26)//AI马
		{
			AiHorse aiHorse = other.gameObject.GetComponent<AiHorse>();
			if(aiHorse != null && CPlayer.m_oInstance != null)
			{
				// The sound plays only when the AI horse's total run length is within 20 of the
				// player's; otherwise the wall falls silently.
				if(Mathf.Abs(aiHorse.m_objHorse.m_fTotalRunLength - CPlayer.m_oInstance.m_objHorse.m_fTotalRunLength) < 20)
				{
					DealCollision(true);
				}else
				{
					DealCollision(false);
				}
			}
		}else if(other.gameObject.layer == 21)// 闪电
		{
			DealCollision(true);
		}
			
	}
	
	private void DealCollision(bool bPlaySound)
	{
		// bPlayAnim stops repeat hits from restarting the fall until ResetData sets it true again.
		if(bPlayAnim)
		{
			// Turns off the AvoidFlag child while the wall is down.
			oAvoidFlag.active = false;
		    animation.Play(strWoodWallDownAnimName);
			bPlayAnim = false;
			if(bPlaySound)
			{
		    	CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_wall_fall);
			}
			// The wall stands up again after 5 seconds, unless becoming invisible resets it
			// sooner.
			Invoke("ResetData",5.0f);
		}
	}
	
	void ResetData()
	{
		// Does nothing unless a fall is in progress, so calling it twice is harmless.
		if(!bPlayAnim)
		{
			animation.Stop();
			bPlayAnim = true;
			if(oAvoidFlag != null)
			{
				oAvoidFlag.active = true;
			}
			transform.localEulerAngles = vtEulerAngleWall;
			transform.localPosition = vtLocalPosWall;	
		}	
	}
	
	void OnBecameInvisible()
	{
		ResetData();
	}
	
	void OnBecameVisible()
	{
		
	}
}
