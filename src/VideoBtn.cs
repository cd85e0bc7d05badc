/*
 * Switches a video-ad button between two textures from DynamicLoadUI.instance, showing and
 * animating a light object only while Platform.g_bAdIsReady is set.
 */
using UnityEngine;

public class VideoBtn: MonoBehaviour {

	private GameObject objLight;
	
	public void Init(GameObject light)
	{
		objLight = light;
	}
	
	void Start () {
		RefreshBunStatus();
	}
	
	public void RefreshBunStatus()
	{
		// Does nothing until Init supplies the light object. Call it again when ad readiness
		// changes.
		if (objLight == null)
		{
			return;
		}
		
		if (Platform.g_bAdIsReady)
		{
			gameObject.guiTexture.texture = DynamicLoadUI.instance.textureLightVideoAdBtn;
			objLight.SetActive(true);
			objLight.animation.Play("VidelAdBtn");
		}
		else
		{
			gameObject.guiTexture.texture = DynamicLoadUI.instance.textureBrayVideoAdBtn;
			objLight.SetActive(false);
		}
	}
}
