/*
 * Sets the AI horse's m_bVisible as this renderer enters or leaves camera view, only while racing
 * or after the end; CHorseAnimation stops hidden AI horses.
 */
using UnityEngine;

 
public class CheckHorseInView : MonoBehaviour
{
    public AiHorse m_oAiHorse;
    void OnBecameVisible()
    {
        if (GameLogic.m_euRaceState == EuRaceState.racing || GameLogic.m_euRaceState == EuRaceState.raceEnd)
        {
            m_oAiHorse.m_bVisible = true;
        }
    }

    void OnBecameInvisible()
    {
        if (GameLogic.m_euRaceState == EuRaceState.racing || GameLogic.m_euRaceState == EuRaceState.raceEnd)
        {
            m_oAiHorse.m_bVisible = false;
        }
    }
}
