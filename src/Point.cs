/*
 * Mutable x,y pair; Quar stores world x and z in it.
 */
using UnityEngine;

public class Point {
	public float x;
	public float y;
	
	public Point(float x, float y) {
		this.x = x;
		this.y = y;
	}
	
}
