/*
 * Statically batches obj and its child renderers once at start; Update does nothing.
 */
using UnityEngine;

public class CombineMeshUtily : MonoBehaviour {

	public GameObject obj;
	
	// Use this for initialization
	void Start () 
	{
		StaticBatchingUtility.Combine(obj);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
