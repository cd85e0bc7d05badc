/*
 * Keeps a particle ring over a texture ring. It projects the texture's fractional screen position
 * through the tutorial camera, once after Start finds both rings by name and again every frame.
 */
using UnityEngine;

public class ChangeParticleCoordinate : MonoBehaviour {
	public GameObject oTextureRing; //贴图的环
	public GameObject oParticleRing;	//粒子的环
	public GameObject oCameraTutorial;	//放置粒子相机
	// Use this for initialization
	void Start () {
		// Iterating a Transform visits only direct children, so both rings must be direct children
		// of this object.
		foreach(Transform TempChild in gameObject.GetComponentInChildren<Transform>()){
			if(TempChild.name.Equals("textureRing")){
				oTextureRing = TempChild.gameObject;
			}   
			else if(TempChild.name.Equals("particleRing")){
				oParticleRing = TempChild.gameObject;
			}
		}
		SetParticleCoordinate();
	}
	
	void SetParticleCoordinate(){
		Vector3 ringTexturePos = oTextureRing.transform.position;
		// Position is read as 0–1 screen fractions, e.g. x 0.5 on an 800-pixel-wide screen becomes
		// pixel 400; z passes through as camera distance.
		ringTexturePos.x *= Screen.width;
		ringTexturePos.y *= Screen.height;
		
		Vector3 worldTexturePos = oCameraTutorial.camera.ScreenToWorldPoint (ringTexturePos);
		oParticleRing.transform.position = worldTexturePos;
	}
	
	void Update () {
		SetParticleCoordinate();		//转射钻环的坐标
	}
}
