/*
 * Applies one-shot pickup effects to the owning CHorse. The constructor fills m_arrFun with one
 * handler per ENUM_SKILL slot, callers add handlers to the Skill event, and UseSkill fires
 * whatever is queued and then empties the event. Each effect writes the horse entity's value
 * first, runs the horse's check method, then copies the result into the horse's own field.
 */
using UnityEngine;

public class CHorseSkill
{
    private CHorse m_oHorse;

    public delegate void SkillEventHandler();

    public SkillEventHandler[] m_arrFun;

    public event SkillEventHandler Skill;

    public CHorseSkill(CHorse horse)
    {
        m_oHorse = horse;

        // Sized by enum_default (6), so each ENUM_SKILL value below it indexes its own handler; a
        // new skill must sit before enum_default and be given a line here.
        m_arrFun = new SkillEventHandler[(int)ENUM_SKILL.enum_default];
        m_arrFun[(int)ENUM_SKILL.enum_Coin] = new SkillEventHandler(IncreaseCoin);
        m_arrFun[(int)ENUM_SKILL.enum_Stamina] = new SkillEventHandler(StaminaIncrease);
        m_arrFun[(int)ENUM_SKILL.enum_Speed] = new SkillEventHandler(SpeedIncrease);
        m_arrFun[(int)ENUM_SKILL.enum_Magnet] = new SkillEventHandler(Magnet);
        m_arrFun[(int)ENUM_SKILL.enum_Shield] = new SkillEventHandler(Shield);
        m_arrFun[(int)ENUM_SKILL.enum_AutoJump] = new SkillEventHandler(AutoJump);
    }

    public void UseSkill()
    {
        if (Skill != null)
        {
            Skill();
            // Clearing after the call makes each queued effect run once; a later UseSkill with
            // nothing added does nothing.
            Skill = null;
        }
    }

    private void IncreaseCoin()
    {
        m_oHorse.m_iCoinCount++;
    }

    private void SpeedIncrease()
    {
        if (!m_oHorse.m_bJump)
        {
            m_oHorse.m_oHorseEntity.m_fCurSpeed = m_oHorse.m_oHorseEntity.m_fMaxSpeed;

            m_oHorse.CheckSpeed();

            m_oHorse.m_fCurSpeed = m_oHorse.m_oHorseEntity.m_fCurSpeed;
        }

    }

    private void StaminaIncrease()
    {
        // Example: with max 100 and current 30 the entity holds 80 before CheckStamina runs.
        m_oHorse.m_oHorseEntity.m_fCurStamina += m_oHorse.m_oHorseEntity.m_fMaxStamina * 0.5f;

        m_oHorse.CheckStamina();

        m_oHorse.m_fCurStamina = m_oHorse.m_oHorseEntity.m_fCurStamina;

    }

    private void Shield()
    {
        m_oHorse.fShieldTime = CommonData.SHIELD_TIME;
    }

    private void Magnet()
    {

    }

    private void AutoJump()
    {
        m_oHorse.fAutoJumpTime = CommonData.AUTOJUMP_TIME;
    }

}
