using UnityEngine;

public class CUpdateSkyTexture : MonoBehaviour 
{
	public Texture[] arrTextureSky;

	void Start ()
	{
		int n = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sIndexSky;

		if (n >= 0 && n < arrTextureSky.Length)
		{
			gameObject.renderer.material.mainTexture = arrTextureSky[n];
		}
	}
}
