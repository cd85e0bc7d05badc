/*
 * Spawns six stable horses from a prefab, placing them in two facing rows and texturing each. At
 * Start it gives every horse the touch GUITexture's screen rect. It then rebuilds the
 * slot-to-horse id table so unlocked horses fill the first slots, and retextures the slots to
 * match.
 */
using UnityEngine;

public class CloneHorseInStable : MonoBehaviour {
	
	public Texture[] 						textureOfHorse;
	Texture[]								textureOriHorse;
	
	public GameObject[] 					arrHorseInStable;
	public GUITexture 						guitextureTouchRangeOfHorseInStable;
	Vector3 								horseEuagle 					= new Vector3 (0f, 296.6f, 0f);
	Vector3 								horsePosOfFirst 				= new Vector3 (3.14f, 0.02f, 6.24f);
	float 									OFF_POS							= 4.7f;
	public Renderer[]						arrHorseRenderer;
	public static CloneHorseInStable 		instance;
	/// <summary>
	/// Cloning runs in Awake so the horses and renderers exist before Start uses them.
	/// </summary>
	void Awake () {
		instance 											= this;
		arrHorseRenderer 									= new Renderer[6];
		CloneHorse ();
	}
	void Start () {
		Rect rectTouchRang 									= guitextureTouchRangeOfHorseInStable.GetScreenRect ();
		for (int i = 0; i < 6; i++) {
			arrHorseInStable [i].GetComponent <horseAnimationInStable> ().InitOtherData (rectTouchRang);
		}
		textureOriHorse 									= new Texture[6];
		for (int i = 0; i < 6; i++) {
			textureOriHorse [i] 							= textureOfHorse [i];
		}
		ShiftHorseOp.InitRealityId ();
		MoveUnlockHorseDataToTop ();
	}
	void OnDestroy () {
		if (instance == this) {
			instance = null;
		}
	}
	void CloneHorse () {
		arrHorseInStable 									= new GameObject[6];
		for (int i = 0; i < 6; i++) {
			arrHorseInStable [i] 							= Instantiate (Resources.Load ("horseInStable", typeof (GameObject))) as GameObject;
			// Slots 0–3 step down z by OFF_POS (6.24, 1.54, -3.16, -7.86). Slot 4 mirrors x to
			// -3.14 at z -7.86, and slot 5 steps back to -3.16.
			if (i > 0 && i < 4) {
				horsePosOfFirst.z 							-= OFF_POS;
			} else if (i > 4) {
				horsePosOfFirst.z 							+= OFF_POS;
			} else if (i == 4) {
				horsePosOfFirst.x 							*= -1;
			}
			arrHorseInStable [i].transform.position 		= horsePosOfFirst;
			// Slots 4 and 5 face the other way (y 116.6).
			if (i == 4) {
				horseEuagle.y 								-= 180;
			}
			arrHorseInStable [i].transform.eulerAngles 		= horseEuagle;
			arrHorseRenderer [i] 							= arrHorseInStable [i].GetComponent <materialHorseInStable> ().horseMaterial;
			arrHorseInStable [i].GetComponent <materialHorseInStable> ().horseMaterial.material.mainTexture 
															= textureOfHorse [i];
			arrHorseInStable [i].GetComponent <horseAnimationInStable> ().Init (i);
		}
	}
	/// <summary>
	/// Unlock flags F,T,F,T,F,F give ids 1,3,0,2,4,5, and slot textures follow those ids. Together
	/// the two loops fill all six slots.
	/// </summary>
	public void MoveUnlockHorseDataToTop () {
		int[] arrUnlock 									= new int[6];
		int[] arrlock 										= new int[6];
		int unlockNum 										= 0;
		int lockNum 										= 0;
		for (int i = 0; i < 6; i++) {
			if (CFileData.arrbHorseUnlock [i]) {
				arrUnlock [unlockNum++] 					= i;
			} else {
				arrlock [lockNum++] 						= i;	
			}
		}
		for (int i = 0; i < unlockNum; i++) {
			ShiftHorseOp.g_arrHorseRealityID[i] 			= arrUnlock[i];
			arrHorseRenderer[i].sharedMaterial.mainTexture 	= textureOfHorse [arrUnlock[i]];
		}
		for (int i = 0; i < lockNum; i++) {
			ShiftHorseOp.g_arrHorseRealityID[unlockNum + i] = arrlock[i];
			arrHorseRenderer[unlockNum + i].sharedMaterial.mainTexture 
															= textureOfHorse [arrlock[i]];
		}
	}
}
