/*
 * Gives GUI buttons and texts a pressed look and puts the original back on release. BtnDownState
 * saves each child texture's pixel inset into static arrays, then shrinks and shifts it, and
 * BtnUpState writes the saved rects back. DownStateOfText and UpStateOfText do the same for a
 * text's scale. The saved values are static and shared by every caller, so a down call should be
 * matched by its up call before another group is pressed.
 */
using UnityEngine;


public class ButtonUpDownState
{
	/// <summary>
	/// Size of the saved-rect arrays; a btn array with more than four elements makes BtnDownState
	/// throw IndexOutOfRangeException.
	/// </summary>
	private const int nLen 		= 4;
	const  float  fDownScale = 0.9f;
	static Vector3 vtOriYellowPos;

	static bool bArrDown          = false;
	static float[] arrLeft		  = new float[nLen];
	static float[] arrTop         = new float[nLen];
	static float[] arrWidth       = new float[nLen];
	static float[] arrHeight      = new float[nLen];
	
	static float scale_x; // recording the original of x
	static float scale_y; // recording the original of y
	static bool bScale   		  = false;

	//button down
	public static void BtnDownState (Transform[] btn, int iSpecTextrue, bool bLeftSide, float left, float top, bool bEquipUp)
	{
		// Keeps a repeated down call from overwriting the saved originals with rects that are
		// already shrunk.
		if(!bArrDown)
		{
			
			for(int nIndex = 0 ;  nIndex < btn.Length ; nIndex++) 
			{
				arrLeft[nIndex]   = btn[nIndex].gameObject.guiTexture.pixelInset.x;
				arrTop [nIndex]   = btn[nIndex].gameObject.guiTexture.pixelInset.y;
				arrWidth[nIndex]  = btn[nIndex].gameObject.guiTexture.pixelInset.width;
				arrHeight[nIndex] = btn[nIndex].gameObject.guiTexture.pixelInset.height;
				
				if(nIndex != iSpecTextrue)
				{
					if(!bLeftSide)
					{
						// Scales by 0.9 and nudges by a share of the parent button's position; for
						// example, width 100 becomes 90, and left 200 adds 10 to x.
						btn[nIndex].gameObject.guiTexture.pixelInset = new Rect (arrLeft [nIndex] + left * 0.05f, arrTop [nIndex] * fDownScale + top * 0.02f, arrWidth [nIndex] * fDownScale, arrHeight [nIndex] * fDownScale);
					}
					else
					{
						btn[nIndex].gameObject.guiTexture.pixelInset = new Rect (arrLeft [nIndex] - left * 0.102f, arrTop [nIndex] * fDownScale + top * 0.02f, arrWidth [nIndex] * fDownScale, arrHeight [nIndex] * fDownScale);
					}
					
					// Child 1 is also lifted in world space, and its old position is kept for
					// BtnUpState.
					if(nIndex == 1)
					{
						if(bEquipUp)
						{
							Vector3 vtOld = btn[nIndex].gameObject.transform.position;
							vtOriYellowPos = vtOld;
							vtOld.y += 0.005f;
							btn[nIndex].gameObject.transform.position = vtOld;

						}
					}
				}
				else
				{
					btn[nIndex].gameObject.guiTexture.pixelInset = new Rect (arrLeft [nIndex] * fDownScale, arrTop [nIndex] * fDownScale, arrWidth [nIndex] * fDownScale, arrHeight [nIndex] * fDownScale);
				}
			}
			bArrDown = true;
		}
	}

	// button up
	public static void BtnUpState (Transform[] btn, bool bEquipUp)
	{
		for(int nIndex = 0 ; nIndex < btn.Length ; nIndex++) 
		{
			btn[nIndex].gameObject.guiTexture.pixelInset = new Rect (arrLeft [nIndex], arrTop [nIndex], arrWidth [nIndex], arrHeight [nIndex]);
			if(nIndex == 1)
			{
				if(bEquipUp)
				{
					btn[nIndex].gameObject.transform.position = vtOriYellowPos;
				}
			}
		}
		bArrDown = false;
	}
	
	// down the text
	public static void  DownStateOfText (GUIText text)
	{
		if(!bScale)
		{
			// The bScale guard keeps the saved scale the unshrunk one until UpStateOfText runs.
			scale_x = text.transform.localScale.x;
			scale_y = text.transform.localScale.y;
			
			text.transform.localScale = new Vector3(scale_x * fDownScale, scale_y * fDownScale, text.transform.localScale.z);		
			bScale = true;
		}
	}

	// up the text
	public static void  UpStateOfText (GUIText text)
	{
		text.transform.localScale = new Vector3(scale_x, scale_y, text.transform.localScale.z);
		bScale = false;
	}
}
