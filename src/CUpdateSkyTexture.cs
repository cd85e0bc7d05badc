/*
 * Sets this object's material texture from arrTextureSky by the level's sky index, and leaves it
 * unchanged when the index is out of range.
 */
using UnityEngine;

public class CUpdateSkyTexture : MonoBehaviour 
{
	public Texture[] arrTextureSky;

	void Start ()
	{
		int iSkyIndex = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sIndexSky;

		if (iSkyIndex >= 0 && iSkyIndex < arrTextureSky.Length)
		{
			gameObject.renderer.material.mainTexture = arrTextureSky[iSkyIndex];
		}
	}
}
