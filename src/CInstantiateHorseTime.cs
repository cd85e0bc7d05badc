/*
 * Start layout for this subclass. The player's parent sits at the bar's x with z -102.7, and the
 * AI parents fill lanes staggered around it.
 */
using UnityEngine;

public class CInstantiateHorseTime : CInstantiateHorses
{
	public CInstantiateHorseTime( Texture[] textureHorse, Texture[] texturePerson, GameObject[] objParent ) : base( textureHorse, texturePerson, objParent )
	{
	}
	
	public override void SetPosition( Transform m_oPlayerHorseTransform, CHorse oPlayer, Vector3 horseBarsPos )
	{
		m_oPlayerHorseTransform.parent.position = new Vector3( horseBarsPos.x, 0f, -102.7f );
		
		// Offsets grow by 2.2 on alternating sides. Both tables hold six entries, so m_AiCount
		// must not exceed six.
		float[] arrAiPosX = new float[] 
		{ 
			 horseBarsPos.x - 2.2f
			,horseBarsPos.x + 2.2f
			,horseBarsPos.x - 4.4f
			,horseBarsPos.x + 4.4f
			,horseBarsPos.x - 6.6f
			,horseBarsPos.x + 6.6f
		};
		
		float[] arrAiPosZ = new float[] 
		{
			-107,
			-104,
			-102,
			-100,
			-106,
			-103
		};
		
		int iHorse = 0;
		for (iHorse = 0; iHorse < CommonData.m_AiCount; iHorse++)
		{
			m_arrAiHorseGb[iHorse].transform.parent.position = new Vector3( arrAiPosX [iHorse], -0.03f, arrAiPosZ [iHorse] );
			m_arrAiHorseGb[iHorse].transform.localPosition = Vector3.zero;
			
			m_arrHorsePos[iHorse] = m_arrAiHorseGb[iHorse].transform;
		}
		// iHorse has reached m_AiCount here, so the player fills the final slot of each array.
		m_arrHorse [iHorse] = oPlayer;
		m_arrHorsePos [iHorse] = m_oPlayerHorseTransform;
	}
}
