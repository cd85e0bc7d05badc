/*
 * Auto-jump pickup: it spins, respawns after two seconds and hands enum_AutoJump to the horse that
 * touches it, with a coin sound only for layer 21 contacts.
 */
using UnityEngine;

public class CAutoJump : BaseEquipment  
{

	void Awake()
	{
		ForbidingParticle();
	}

	// Use this for initialization
	void Start () 
	{
		m_euSkill = ENUM_SKILL.enum_AutoJump;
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

        // On every sixth level (m_iLevelNum 5, 11, ...) the whole object is turned off 0.5 s after
        // pickup, which also stops its Update and so its respawn.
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
