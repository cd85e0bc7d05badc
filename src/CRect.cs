/*
 * Stores four corners on the ground plane; SetValue copies each Vector3's x and z, so every y
 * field holds world z.
 */
using UnityEngine;

public class CRect {
	public float xLeft;
	public float yLeft;
	public float xTop;
	public float yTop;
	public float xDown;
	public float yDown;
	public float xRight;
	public float yRight;
	
	public CRect(){
	}
	
	public void SetValue(Vector3 left,Vector3 top,Vector3 right,Vector3 bottom){
		this.xLeft=left.x;
		this.yLeft=left.z;
		this.xTop=top.x;
		this.yTop=top.z;
		this.xRight=right.x;
		this.yRight=right.z;
		this.xDown=bottom.x;
		this.yDown=bottom.z;
		
	}
}
