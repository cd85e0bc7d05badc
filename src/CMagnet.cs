/*
 * Magnet pickup: it spins, respawns and hands enum_Magnet to the touching horse like the other
 * BaseEquipment items, and on every sixth level it turns itself off after pickup.
 */
using UnityEngine;

public class CMagnet : BaseEquipment {


	void Awake() {
		ForbidingParticle();
	}
    // Use this for initialization
	void Start () 
	{
		m_euSkill = ENUM_SKILL.enum_Magnet;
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
			// Only layer 21 contacts set the static CPlayer.fMagnetTime to 12; AI horses get the
			// skill function but not this timer.
			CPlayer.fMagnetTime = 12f;
        }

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
