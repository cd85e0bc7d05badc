/*
 * Holds a Renderer reference for a stable horse, assigned from outside this class.
 */
using UnityEngine;

public class materialHorseInStable : MonoBehaviour {
	
	public Renderer horseMaterial;
	
	
}
