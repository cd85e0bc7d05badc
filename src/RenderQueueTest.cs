/*
 * Only holds two material references set in the Inspector; Start and Update do nothing.
 */
using UnityEngine;

public class RenderQueueTest : MonoBehaviour {

    public Material shadowMater = null;
	public Material treeMateri = null;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
