/*
 * Shared base for the spinning pickups: subclasses call Rotate and ActiveToolInTime every frame
 * and DealCollision on contact. DealCollision hands the item's skill function to the horse that
 * touched it, hides the item and its children, and starts a two-second countdown after which
 * ActiveToolInTime shows it again. It also places a particle at the pickup for half a second. An
 * optional "yuandun" child effect is removed when effects are disabled; otherwise it is shown and
 * hidden as the item becomes visible or invisible.
 */
using UnityEngine;


public class BaseEquipment : MonoBehaviour {

	
	protected CAudio m_oAudio;
    public bool  m_bEnable = true;
    public ENUM_SKILL m_euSkill = ENUM_SKILL.enum_default;


    /// <summary>
    /// Set by DealCollision and cleared by ActiveToolInTime; while it is true, the respawn
    /// countdown runs.
    /// </summary>
    public bool m_bBeginCalcuTime = false; 
    /// <summary>
    /// Seconds left before the item reappears; it is reset to 2 after each respawn, so any other
    /// starting value applies only to the first cycle.
    /// </summary>
    public float fActiveTime = 2.0f;
    /// <summary>
    /// Entity id of the horse that last touched the item, or -1 when the collider was on neither
    /// layer 21 nor 26; it picks the particle slot.
    /// </summary>
    protected int index = 0;

    /// <summary>
    /// The first CPlayer that touched this item; later player hits reuse it instead of reading the
    /// component again.
    /// </summary>
    protected CPlayer oPlayer = null; 

    public bool bFlyToPlayer = false;
	
	protected void InitData()
	{
		m_oAudio = CGameScenceAudio.m_oInstance;
        oPlayer = null;
    }
	
    public void ActiveToolInTime()
    { 
        if (m_bBeginCalcuTime == true)
        {
            fActiveTime -= Time.deltaTime; 

            if (fActiveTime < 0.0f)
            {
                gameObject.renderer.enabled = true;
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.active = true; 
                }
                m_bEnable = true;
                m_bBeginCalcuTime = false;
                fActiveTime = 2.0f;
            }
        } 
    }

    public void Rotate()
    { 
        float speed = 2.0f;
        // 30 * 2 gives 60 degrees per second about the local forward axis, independent of frame
        // rate.
        transform.Rotate(Vector3.forward, 30.0f * speed * Time.deltaTime);
    }

    public void DealCollision(Collision other, int indexSkill)
    {
        CHorseSkill horseSkill = null;
          
        if (other.gameObject.GetComponent<CPlayer>())
        {
            if (oPlayer == null)
            {
                oPlayer = other.gameObject.GetComponent<CPlayer>();
            }

            horseSkill = oPlayer.m_oHorseSkill; 
            oPlayer. oGamingUI.ActiveSkillUI((ENUM_SKILL)indexSkill);
        } 
        else if (other.gameObject.GetComponent<AiHorse>())
        {
            horseSkill = other.gameObject.GetComponent<AiHorse>().m_oHorseSkill;
        }

        // The indexed m_arrFun entry is added to Skill with +=; items left at enum_default add
        // nothing. The item is hidden below whatever touched it, horse or not.
        if (null != horseSkill &&  m_euSkill != ENUM_SKILL.enum_default)
        {
            horseSkill.Skill += horseSkill.m_arrFun[indexSkill]; 
        }

        gameObject.renderer.enabled = false;

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.active = false;
        }
        m_bEnable = false; 

        m_bBeginCalcuTime = true;

        index = -1;
        
        // Layer 26 colliders are read as AiHorse and layer 21 colliders as CPlayer; any other
        // layer leaves index at -1, so no particle is shown.
        if (other.gameObject.layer == 26)
        {
            index = other.gameObject.GetComponent<AiHorse>().m_objHorse.m_oHorseEntity.m_iId;
        }
        else if (other.gameObject.layer == 21)
        {
            index = other.gameObject.GetComponent<CPlayer>().m_objHorse.m_oHorseEntity.m_iId;
        }

        ShowParticle();
    }

    private void ShowParticle()
    {

        if (index != -1)
        {
            switch (m_euSkill)
            { 
                case ENUM_SKILL.enum_Coin:
                    CloneToolParticleEffect.instance.SetParticleCoinPos(index, transform.position);
                    break; 
                case ENUM_SKILL.enum_Stamina:
                    CloneToolParticleEffect.instance.SetParticlePowerPos(index, transform.position);
                    break; 
                case ENUM_SKILL.enum_Speed:
                    CloneToolParticleEffect.instance.SetParticleSpeedPos(index, transform.position);
                    break;
            }
            
            // This is scheduled even for skills without a particle case, and DisableParticle then
            // matches no case.
            Invoke("DisableParticle", 0.5f);
        }
    }

    private void DisableParticle()
    {
        if (index >= 0)
        {
            switch (m_euSkill)
            { 
                case ENUM_SKILL.enum_Coin:
                    CloneToolParticleEffect.instance.ReSetParticleCoinPos(index);
                    break; 
                case ENUM_SKILL.enum_Stamina:
                    CloneToolParticleEffect.instance.ReSetParticlePowerPos(index);
                    break; 
                case ENUM_SKILL.enum_Speed:
                    CloneToolParticleEffect.instance.ReSetParticleSpeedPos(index);
                    break;
            } 
        }
    }

    protected GameObject particleCover = null;

    protected void ForbidingParticle()
    {
        // Reads the optional child "yuandun". Without it, or when GameLogic.bDisableEffect is set
        // (the child is destroyed), the reference is null, so the show and hide helpers below do
        // nothing.
        Transform cover = transform.FindChild("yuandun");
        particleCover = cover != null ? cover.gameObject : null;
        if (GameLogic.bDisableEffect && particleCover != null)
        {
            GameObject.Destroy(particleCover);
            particleCover = null;
        }
    }


    protected void ShowCoverParticel()
    {
        if (particleCover != null)
        {
            particleCover.SetActiveRecursively(true);
        } 
    }

    protected void HideCoverParticle()
    {
        if (particleCover != null)
        {
            particleCover.SetActiveRecursively(false);
        } 
    }
}
