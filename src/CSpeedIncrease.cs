/*
 * Speed pickup that, besides the enum_Speed skill, sets an eight-second boost timer directly on
 * the horse and counts hits; unlike the other pickups, it never turns itself off on any level.
 */
using UnityEngine;

public class CSpeedIncrease : BaseEquipment {


	void Awake() {
		ForbidingParticle();
	}
    // Use this for initialization
	void Start () 
	{ 
		m_bEnable = true;
		m_euSkill = ENUM_SKILL.enum_Speed;
		InitData();
	}
	
	// Update is called once per frame
	void Update () 
	{   
		Rotate();
        ActiveToolInTime();
	} 

    void OnCollisionEnter(Collision other) 
	{
        if (!m_bEnable) return;
        CHorse horse = null;
        if (other.gameObject.layer == 21)
        {
            // For layer 21, the horse comes from the CPlayer singleton rather than the collider,
            // and the boost and star sound apply only while that horse is racing.
            horse = CPlayer.m_oInstance.m_objHorse;
			
            if (horse.m_euRaceState == EuRaceState.racing)
            {
			    m_oAudio.PlaySound(EuAudioType.enum_type_star);
                horse.fAddSpeedTime = 8.0f;
            }
        }
        else if (other.gameObject.layer == 26)
        {
            horse = other.gameObject.GetComponent<AiHorse>().m_objHorse;

            horse.fAddSpeedTime = 8.0f;
        }

        if (horse != null)
        {
            // Counted for both layer 21 and layer 26 hits, even when the player was not racing.
            horse.m_iHitAriseSpeedToolTimes++;
        }

        DealCollision(other, (int)m_euSkill);
	}  

	void OnBecameVisible()
	{
        ShowCoverParticel();
	}
	
	void OnBecameInvisible()
	{
		HideCoverParticle();
	}
}
