/*
 * Pulses the alpha of every child GUITexture and then disables itself. The alpha rises by one per
 * second from zero to 0.5, holds for 0.1 seconds, and then falls back to zero.
 */
using UnityEngine;

public class ShiftUiWithBackground : MonoBehaviour {
	public static ShiftUiWithBackground instance ; 	
	
	private bool bBlack = true ; 
	
	private float fElapsed = 0f  ; 

	private float fAlpha = 0f ;
	
	private Color[] colorBackground ; 
	
	/// <summary>
	/// Static and public, so whoever activates this panel should set it to Time.time first; if it
	/// is stale, the first frame's elapsed time exceeds 0.5 and the fade jumps straight to its
	/// peak.
	/// </summary>
	public static float fStartTime = 0f ; 
	
	private bool bBright = false ;

	private GUITexture[] textureChild ; 
	
	private int nLen ; 
	
	public static bool g_bLockUI = false ; 
	public static bool g_bEnableShift = true ; 
	
	void Awake()
	{  
		instance = this;			
	}
	
	void OnDestroy(){
		if( instance == this )
		{
			instance = null ; 
		}		
	}
	
	void Start () {
		textureChild = gameObject.GetComponentsInChildren<GUITexture>() ;
		nLen = textureChild.Length ; 
		colorBackground = new Color[ nLen ] ; 		
		for( int i = 0; i < nLen ; i++ ){
			colorBackground[ i ] = textureChild[i].color ; 
		}
	}
	
	void Update () {
		if( bBright ){
			return ; 
		}
		
		fElapsed = Time.time - fStartTime ;
		
		if( bBlack ){
			fAlpha = fElapsed ; 
			if( fAlpha >= 0.5f ){
				fAlpha = 0.5f ; 
				bBlack = false ; 
				fStartTime = Time.time ; 
			}
			
		}else{
			// Fade-out runs from the time Sleep reset the clock: at 0.2 s the alpha is 0.3, and at
			// 0.46 s it is 0.04, which is below 0.05, so the panel turns off and the static UI
			// flags are released.
			fAlpha = 0.5f - fElapsed ; 
			if( fAlpha < 0.05f ){
				fAlpha = 0.0f ; 
				bBlack = true ; 
				SetAlphaOfChildren() ; 
				gameObject.SetActiveRecursively( false ) ; 
				g_bLockUI = false ; 
				g_bEnableShift = true ; 
				return ; 
			}
		}
		
		if( fAlpha >= 0.5f ){
			bBright = true ; 
			// Update returns at the top while bBright is set, so Sleep ends the hold and restarts
			// the clock for the fade-out.
			Invoke( "Sleep" ,0.1f );
			return ; 
		}
		
		SetAlphaOfChildren() ; 
		
	}
	
	void Sleep(){
		bBright = false ; 
		fStartTime = Time.time ; 
	}
	
	void SetAlphaOfChildren(){
		for( int i = 0; i < nLen ; i++ ){
			colorBackground[ i ].a = fAlpha ; 
			textureChild[i].color =  colorBackground[ i ] ; 
		}
	}
	
}
