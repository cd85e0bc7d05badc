/*
 * Plays the disappear animation once each time other code sets the static bPlayDisappearAnimation,
 * which is polled in Start and every frame. It shows textAdd10, then one second later hides it and
 * deactivates this object with its children.
 */
using UnityEngine;

public class PerfectJump : MonoBehaviour {
	public static bool bPlayDisappearAnimation = false;
	public GameObject textAdd10;
	private string strDisappearAnimation = "ExcellentDisappearAnim";
	private Color colorOriDataOfPerfectTexture;
	private Rect rectOriDataOfPerfectTexture;
	private Vector3 vtOriScaleOfText;
	private Vector3 vtOriPerfectTexturePos;
	private Vector3 vtOriTextPos;
	// Use this for initialization
	void Start () {
		
		PlayAnim();
	}
	
	// Update is called once per frame
	void Update () {
		PlayAnim();
	}

	void PlayAnim()
	{
			if(bPlayDisappearAnimation){
				animation.Stop();
				animation.Play(strDisappearAnimation);
				textAdd10.active = true;
				Invoke("UnactiveGameobject",1f);
				// Clearing the flag keeps the next frame from restarting the animation.
				bPlayDisappearAnimation = false;
			}
	}
		
	void UnactiveGameobject()
	{
		textAdd10.active = false;
		gameObject.SetActiveRecursively(false);
	}
}
