using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	public int count;
	public float time;
	
	public GUIText textFrame;
	
	// Use this for initialization
	void Start ()
	{
		time = Time.time;	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.time - time > 2.0f){
			textFrame.text = (1.0f/Time.deltaTime).ToString() + "\n  memory  " + SystemInfo.systemMemorySize + "\n graphics   " + SystemInfo.graphicsMemorySize;
			time = Time.time;
		}
	}
}
