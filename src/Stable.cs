/*
 * Exposes the stable's bar door and dark overlay transforms through a static instance.
 */
using UnityEngine;

public class Stable : MonoBehaviour {

	public static Stable 				instance;
	public Transform[] 					transBarDoor;
	public Transform					transBlackUI;
	
	void Awake () {
		instance 						= this;
	}
	void OnDestroy () {
		if (instance == this) {
			instance 					= null;
		}
	}
}
