/*
 * Collects named child objects into a list, each tagged with a texture slot, and later sets each
 * one's shared material texture from the array it is given. CFieldTexture passes its seven loaded
 * field textures in from its Start, after its own Awake has loaded them, so every slot number used
 * here (0, 1, 3, 5 and 6) stays below seven. On the small-phone configuration, the objects in
 * arrHide are destroyed first and unused assets are unloaded.
 */
using UnityEngine;

using System.Collections.Generic;

public class CDirectFarmRender : MonoBehaviour 
{
	/// <summary>
	/// Pairs a renderer-bearing object with the index of the texture it gets in ChangeTexture.
	/// </summary>
	public struct RenderNode
	{
		public GameObject gameObject;
		public short sTextureId;			//id是直接用存储在数组中的索引
		
		public RenderNode(GameObject oTmp, short textureId)
		{
			gameObject = oTmp;
			sTextureId = textureId;
		}
	};

	public List<RenderNode> listRender;
	public GameObject[] arrHide;

	void Awake()
	{
		if (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone)
		{
			int iLength = arrHide.Length;
			for (int i = 0; i < iLength; i++)
			{
				arrHide[i].SetActiveRecursively(false);
				Destroy(arrHide[i]);
				arrHide[i] = null;
			}
			Resources.UnloadUnusedAssets();
		}

		listRender = new List<RenderNode>();
		// GetComponentsInChildren includes this object's own Transform and leaves out inactive
		// children, so only active objects matching a name below are collected; a name found on
		// several children adds one node for each.
		Transform[] children = transform.GetComponentsInChildren<Transform>();

		int iCount = children.Length;
		for(int i = 0; i < iCount; ++i)
		{
			if(children[i].name.Equals("Object02"))
			{
				listRender.Add(new RenderNode(children[i].gameObject, 3));
				continue;
			}
			
			//绿色地
			if( children[i].name.Equals("Plane01")   )
			{
				listRender.Add(new RenderNode(children[i].gameObject, 0));
				continue;
			}
			
			//黄色地
			if( children[i].name.Equals("S01_03"))
			{
				listRender.Add(new RenderNode(children[i].gameObject, 1));
				continue;
			}
			if(children[i].name.Equals("S01_05"))
			{
				listRender.Add(new RenderNode(children[i].gameObject, 3));
				continue;
			}

			//灰色路
			if(children[i].name.Equals("S01_06"))
			{
				listRender.Add(new RenderNode(children[i].gameObject, 5));
				continue;
			}
			if(children[i].name.Equals("S01_08"))
			{
				listRender.Add(new RenderNode(children[i].gameObject, 0));
				continue;
			}
			if(children[i].name.Equals("S01_09"))
			{
				listRender.Add(new RenderNode(children[i].gameObject, 6));
				continue;
			}
		}
	}

	public void ChangeTexture(ref Texture[] arrTexture)
	{
		int iLength = listRender.Count;
		for (int i = 0; i < iLength; i++)
		{
			RenderNode render = listRender[i];
			// Writing sharedMaterial changes the texture for every renderer using that material,
			// not just this object.
			render.gameObject.renderer.sharedMaterial.mainTexture = arrTexture[render.sTextureId];
		}
	}
}
