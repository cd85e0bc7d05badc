/*
 * Knocks a fence part over when an object on layer 21 hits it while the player's horse has neither
 * shield time nor auto-jump time left. The horse loses 100 from iJumpCount, the parent plays the
 * animation named after this object with a random yaw, and a sound plays. After 5 seconds, or when
 * the part leaves view, it is restored.
 */
using UnityEngine;

/// <summary>
/// 撞击栅栏倒下
/// </summary>
public class AddForceToBarByCollision : MonoBehaviour {
	private CAudio m_oAudio;
	Vector3 vtOriPos;
	Vector3 vtOriEulerAngles;
	bool bPlayAnim = true;
	 	// Use this for initialization
	void Start () 
	{
		vtOriPos = transform.localPosition;
		
		if(m_oAudio == null)
            m_oAudio = CGameScenceAudio.m_oInstance;
        
      	// Rotation is captured one second after Start, so ResetData restores the angles as they
      	// were then, not as they were in Start.
      	Invoke("GetEulerAngles",1);

	}
  
  
 	void GetEulerAngles()
 	{
 		vtOriEulerAngles = transform.localEulerAngles;
 	}
   void PlaySound()
   {
   		m_oAudio.PlaySound(EuAudioType.enum_type_wood_fall_ground);
   }
   

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.layer == 26)
		{
		}
		else if (other.gameObject.layer == 21) 
		{
			if (CPlayer.m_oInstance != null) 
			{
				if (CPlayer.m_oInstance.m_objHorse.fShieldTime < 0 && CPlayer.m_oInstance.m_objHorse.fAutoJumpTime < 0) 
				{
					// Deducted on every qualifying hit, even while the fence is already down,
					// because the bPlayAnim check only happens inside DealCollision.
					CPlayer.m_oInstance.m_objHorse.iJumpCount-=100;
					DealCollision(true);
				}	
			}
		}
	
	}
	
	void DealCollision(bool bPlaySound)
	{
		// bPlayAnim blocks further animation and sound until ResetData rearms it.
		if (bPlayAnim) 
		{
			transform.parent.animation.Play(gameObject.name);	
	     
		    
		    // The integer overload of Random.Range returns a yaw from -20 to 19 degrees.
		    transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, Random.Range(-20, 20), transform.localEulerAngles.z);
	      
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
	  	transform.parent.localPosition = Vector3.zero;
		bPlayAnim = true;
	   	transform.localEulerAngles = vtOriEulerAngles;
  		transform.localPosition = vtOriPos;
	}
	
	void OnBecameInvisible()
	{
		CancelInvoke("ResetData");
		ResetData();
	}
}
