/*
 * Chooses field and sky textures for the current level from LevelInformation. Awake loads seven
 * field textures for the level's scene index, applies them to the S01-named renderers on oval
 * sites, and always sets the sky texture. Start hands the same texture array to each
 * CDirectFarmRender on line sites, so the loading in Awake must come first.
 */
using UnityEngine;

public class CFieldTexture : MonoBehaviour
{
	public CDirectFarmRender[] arrDirectFarmRender;								//远景草地的 Render
	public Renderer renderSky;

	private const int nTextureCount = 7;
	private Texture[] arrTextureSky;												//天空的材质
	private Renderer[] render;														//地图 Render[步道, 地，栏杆，地漏]
	private Texture[] arrTextureScence;
	private int nScenceCount = 5;

	void Awake()
	{
		LoadFieldTexture();								//加载所有的地表材质
		if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite == EuSiteType.enum_sitetype_oval)
		{
			InitRender ();									//初始化 Plane 平面的 Render
			ChangeFieldTexture();							//更换地表材质
		}
		ChangeSkyTexture();								//更换天空材质
	}
	
	void InitRender ()
	{
		render = new Renderer[nTextureCount];
		
		Transform[] children = transform.GetComponentsInChildren<Transform>();
		int iLength = children.Length;
		
		for (int i = 0; i < iLength; ++i)
		{
			// Child names starting with S01 carry a slot digit at position 5: S01_05 gives digit 5
			// and slot 4 in render.
			if(children[i].name.Substring(0, 3).Equals("S01"))
			{
				int iIndex = int.Parse(children[i].name.Substring(5, 1)) - 1;
				render[iIndex] = children[i].gameObject.renderer;
			}
			else if(children[i].name.Equals("Sky"))
			{
				renderSky = children[i].gameObject.renderer;
			}
		}
	}
	
	void LoadFieldTexture()
	{
		arrTextureScence = new Texture[nTextureCount];

		int iSceneIndex = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sIndexScence;
		// Index 1 builds the prefix Texture/RingTypeScence/S02/S02_0, and the loop appends 1 to 7;
		// for an index outside 0 to 4, every slot stays null.
		if (iSceneIndex >= 0 && iSceneIndex < nScenceCount)
		{
			int iTmp = iSceneIndex + 1;
			string strPath = "Texture/RingTypeScence/S0" + iTmp + "/S0" + iTmp + "_0";

			for (int i = 0; i < nTextureCount; i++)
			{
				arrTextureScence[i] = Resources.Load(strPath + (i + 1).ToString()) as Texture;
				if (arrTextureScence[i] == null)
				{
					// A missing texture falls back to S01_05, so the slot is not left null.
					arrTextureScence[i] = Resources.Load("Texture/RingTypeScence/S01/S01_05") as Texture;
				}
			}
		}
	}

	void ChangeFieldTexture()
	{
		for(int i = 0; i < render.Length; ++i)
		{
			if (render[i] != null)
			{
				// Using material here gives each renderer its own material instance, unlike the
				// shared sky material.
				render[i].material.mainTexture = arrTextureScence[i];
			}
		}
	}

	void ChangeSkyTexture()
	{
		int skyIndex = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sIndexSky;
		// Indexes outside 0 to 8 fall back to 0; index 2 loads Texture/Sky/sky03.
		if (skyIndex < 0 || skyIndex >= 9)
		{
			skyIndex = 0;
		}
		string textPath = "Texture/Sky/sky0" + (skyIndex + 1);
		Texture tx = Resources.Load(textPath) as Texture;
		// renderSky comes from the inspector unless InitRender found a child named Sky, and
		// InitRender runs only on oval sites.
		renderSky.sharedMaterial.mainTexture = tx;
	}

	void Start()
	{
		ChangeViewInLinearField ();
	}

	//在直线场景下，远景草地的材质要变化
	void ChangeViewInLinearField ()
	{
		if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite == EuSiteType.enum_sitetype_line ||
			LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite == EuSiteType.enum_sitetype_lineAI)
		{
			int iLength = arrDirectFarmRender.Length;
			for (int i = 0; i < iLength; i++)
			{
				arrDirectFarmRender[i].ChangeTexture(ref arrTextureScence);
			}
		}
	}
}
