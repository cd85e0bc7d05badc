/*
 * Shield pickup with enum_Shield: it spins, passes its skill function to the touching horse
 * through DealCollision, plays a coin sound for layer 21 contacts and toggles its cover effect
 * with camera visibility.
 */
using UnityEngine;

public class CShield : BaseEquipment {


	void Awake()
	{
		ForbidingParticle();
	}
	
    // Use this for initialization
	void Start () 
	{
		m_euSkill = ENUM_SKILL.enum_Shield;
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
        DealCollision(other, (int)m_euSkill);


        if (other.gameObject.layer == 21)
        {
            m_oAudio.PlaySound(EuAudioType.enum_type_gain_coin);
        }

        // On every sixth level the item is turned off for good half a second after pickup.
        if ((ChooseLevel.m_iLevelNum + 1) % 6 == 0)
        {
            Invoke("DisableGameObject", 0.5f);
        }
	}


    void DisableGameObject()
    {
        gameObject.SetActiveRecursively(false);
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
