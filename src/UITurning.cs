/*
 * Plays page-turn animations from flags set from outside. Each frame, bNext takes priority over
 * bPrevious and bDisplay over bDisappear. The chosen clip plays once because its flag is cleared,
 * while bNext and bPrevious stay set.
 */
using UnityEngine;

public class UITurning : MonoBehaviour {
	public bool bDisplay;
	public bool bDisappear;
	public bool bNext;
	public bool bPrevious;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(bNext){
			NextOp();
		}else if(bPrevious){
			ProOp();
		}
	}
	
	void NextOp(){
		if(bDisplay){
			animation.Play("NextOpDisplay");
			bDisplay=false;
		}else if(bDisappear){
			animation.Play("NextOpDisappear");
			bDisappear=false;
		}
	}
	
	void ProOp(){
		if(bDisplay){
			animation.Play("ProOpDisplay");
			bDisplay=false;
		}else if(bDisappear){
			animation.Play("ProOpDisappear");
			bDisappear=false;
		}
	}
}
