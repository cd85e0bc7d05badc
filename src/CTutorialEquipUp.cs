/*
 * Places a particle under a texture: the texture position, given as screen fractions, is scaled to
 * pixels, projected through the tutorial camera and pinned at depth 3.
 */
using UnityEngine;

public class CTutorialEquipUp : MonoBehaviour{
	public GameObject oParticle;
	public GameObject oTutorialCamera;	//放置粒子相机
	// Use this for initialization
	void Start () {
	}

	public void SetParticlePos(Vector3 texturePos){
		Vector3 pos = texturePos;					//贴图下方，粒子所在的位置
		pos.x = pos.x * Screen.width;
		pos.y = pos.y * Screen.height;
		
		Vector3 realParticlePos = oTutorialCamera.camera.ScreenToWorldPoint(pos);
		realParticlePos.z = 3f;
		
		oParticle.transform.position = realParticlePos;
	}
}
