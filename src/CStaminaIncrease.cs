/*
 * Stamina pickup: applies enum_Stamina through DealCollision, plays the star sound for layer 21
 * contacts, shows the stamina particle and never turns itself off.
 */
using UnityEngine;

public class CStaminaIncrease : BaseEquipment {

	void Awake() {
		ForbidingParticle();
	}
    // Use this for initialization
	void Start () 
	{ 
		InitData();
		m_bEnable = true;
		// Set after InitData, which does not read it.
		m_euSkill = ENUM_SKILL.enum_Stamina;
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
        DealCollision(other, (int)m_euSkill);
        if (other.gameObject.layer == 21)
        {
            m_oAudio.PlaySound(EuAudioType.enum_type_star);
        }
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
