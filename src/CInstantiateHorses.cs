/*
 * Builds the AI horses for the chosen level. InitEntity turns the level's horse data into stat
 * entities. InitHorseInformation then wraps each entity in a site-specific horse, spawns a prefab
 * for it, skins it and binds it to its AiHorse component. The position and horse arrays keep one
 * slot past the AI horses, and a subclass fills it with the player in SetPosition.
 */
using UnityEngine;
using System;

public class CInstantiateHorses
{
	public Transform[] m_arrHorsePos;
	public CHorse[] m_arrHorse;
	public GameObject[] m_arrAiHorseGb;
	CHorseEntity[] arrHorseEntity;

	public CInstantiateHorses( Texture[] textureHorse, Texture[] texturePerson, GameObject[] objParent )
	{
		// If either texture array is null, the constructor returns before allocating, and every
		// array stays null.
		if( textureHorse==null || texturePerson==null )
		{
			return;
		}
		m_arrHorsePos = new Transform[CommonData.m_AiCount + 1];
		m_arrHorse = new CHorse[CommonData.m_AiCount + 1];
		m_arrAiHorseGb = new GameObject[CommonData.m_AiCount];
		
		InitEntity();
		InitHorseInformation( textureHorse, texturePerson, objParent );

	}

	protected void InitEntity()
	{
		LevelHorse oHorseData = LevelOfAiHorse.arrLevelHorse[ChooseLevel.m_iLevelNum];
		
		int sEntityInformationLength=oHorseData.aiCount;
		arrHorseEntity = new CHorseEntity[sEntityInformationLength];

		for (int i = 0; i < sEntityInformationLength; i++)
		{
			HorseData horseKindInfo = oHorseData.arrHorseData[i];
			
			// Maximum speed is set to twice the initial speed, so an initial speed of 5 gives 10.
			arrHorseEntity[i] = new CHorseEntity( i,
			                                      horseKindInfo.fInitSpeed,
			                                      horseKindInfo.fInitSpeed * 2,
			                                      horseKindInfo.fInitPower,
			                                      horseKindInfo.fInitStamina,
			                                      horseKindInfo.fStaminaLimit,
			                                      horseKindInfo.fStaminaAssign,
			                                      horseKindInfo.fSprintAssign,
			                                     horseKindInfo.fJumpProbability
			                                    );
		}
	}

	protected void InitHorseInformation( Texture[] textureHorse, Texture[] texturePerson, GameObject[] objParent )
	{
		UnityEngine.Object oResourceLoad = Resources.Load("horseAiLatest", typeof(GameObject) );
		
		// arrHorseEntity is indexed by i, so the level's aiCount must be at least m_AiCount.
		for (int i = 0; i < CommonData.m_AiCount; i++)
		{
			// Line and lineAI sites get a line horse and ring sites get a ring horse. Any other
			// site type leaves m_arrHorse[i] null when Init is called below.
			switch( LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite )
			{
				case EuSiteType.enum_sitetype_line:
				case EuSiteType.enum_sitetype_lineAI:
					m_arrHorse[i] = new CHorseInLineSite( arrHorseEntity[i], LevelOfAiHorse.arrLevelHorse[ChooseLevel.m_iLevelNum].arrHorseData[i].fJumpProbability, false);
					break;
				case EuSiteType.enum_sitetype_ring:
					m_arrHorse[i] = new CHorseInRingSite( arrHorseEntity[i], LevelOfAiHorse.arrLevelHorse[ChooseLevel.m_iLevelNum].arrHorseData[i].fJumpProbability, false);
					break;
			}
			
			m_arrAiHorseGb[i] = UnityEngine.Object.Instantiate(oResourceLoad) as GameObject;

			HourseMaterial oHorseMaterial = m_arrAiHorseGb[i].GetComponent<HourseMaterial>();
			// The horse texture is offset by one from the rider's: AI 0 gets horse 1 and rider 0,
			// and AI 5 gets horse 0 and rider 5. Each array needs six entries.
			oHorseMaterial.horseMaterial.material.mainTexture = textureHorse[ (i + 1) % 6];
			oHorseMaterial.personMaterial.material.mainTexture = texturePerson[i % 6];
			m_arrAiHorseGb[i].transform.parent = objParent[i].transform;
			AiHorse oAiHorse = m_arrAiHorseGb[i].GetComponent<AiHorse>();
			oAiHorse.Init( m_arrHorse[i] );
		}

		oResourceLoad = null;
		// The local prefab reference is cleared first, so the unload call does not see it as still
		// in use.
		UnityEngine.Resources.UnloadUnusedAssets();
	}

	public virtual void SetPosition( Transform m_oPlayerHorseTransform, CHorse oPlayer, Vector3 horseBeginpos )
	{

	}
}
