/*
 * Same fall-and-reset behaviour as the fence version, applied to a crossbar. It works on the
 * parent transform: it saves the parent's local position and rotation at Start, plays the parent's
 * animation named after the parent, and adds no random yaw.
 */
using UnityEngine;
/// <summary>
/// 撞击横栏木桩倒下
/// </summary>
public class AddForceToCrossBarByCollision : MonoBehaviour {
	private CAudio m_oAudio;
	Vector3 vtOriPos;
	Vector3 vtOriEulerAngles;
	bool bPlayAnim = true;
	 	// Use this for initialization
	void Start () 
	{
		
		vtOriPos = transform.parent.localPosition;
		vtOriEulerAngles = transform.parent.localEulerAngles;
		
    	if(m_oAudio == null)
           m_oAudio = CGameScenceAudio.m_oInstance;

	}
	
	void PlaySound()
	{
		m_oAudio.PlaySound(EuAudioType.enum_type_wood_fall_ground);
	}
	

	void OnCollisionEnter(Collision other)
	{
		// Layer 26 hits do nothing; only layer 21 hits can knock the crossbar down.
		if (other.gameObject.layer == 26) 
		{
		}
		else if (other.gameObject.layer == 21) 
		{
			if (CPlayer.m_oInstance != null) 
			{
				if (CPlayer.m_oInstance.m_objHorse.fShieldTime < 0 && CPlayer.m_oInstance.m_objHorse.fAutoJumpTime < 0) 
				{
					// Deducted on every qualifying hit, even while the crossbar is already
					// falling, since the bPlayAnim guard only applies inside DealCollision.
					CPlayer.m_oInstance.m_objHorse.iJumpCount -= 100;
					DealCollision(true);
				}
			}
		}
	}
	
	void DealCollision(bool bPlaySound)
	{
		if (bPlayAnim) 
		{
			transform.parent.animation.Play(transform.parent.gameObject.name);	
	      	bPlayAnim = false;
	      	if (bPlaySound) 
	      	{
      			CGameScenceAudio.m_oInstance.PlaySound(EuAudioType.enum_type_wall_fall);
	      	}
	      	Invoke("ResetData",5);
		}
	}
	
	void ResetData()
	{
		transform.parent.animation.Stop();
		// Rearms the crossbar so the next hit can play the animation and sound again.
		bPlayAnim = true;
	   	transform.parent.localEulerAngles = vtOriEulerAngles;
  		transform.parent.localPosition = vtOriPos;
	}
	
	void OnBecameInvisible()
	{
		CancelInvoke("ResetData");
		ResetData();
	}
}
