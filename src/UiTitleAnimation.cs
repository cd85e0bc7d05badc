/*
 * Plays the title graphic's show and disappear animations when other code sets the static flags,
 * and activates the first-page UI once the show animation is past 60 percent. If no first-page UI
 * is assigned, Awake loads one inactive from resources, and Start saves the original inset and
 * colour so each show starts from them.
 */
using UnityEngine;

public class UiTitleAnimation : MonoBehaviour 
{
	public GameObject objFirstPageUI = null;
	public static bool bPlayShowAnimation = false;
	public static bool bPlayDisappear = false;
	public static bool bEndPlayShowAnimation = false;
	public static bool bEndPlayDisappearAnimation = false;
	private Rect rectOriSize;
	private Color colorOriTransparent;
	private string strDisappearAnimation = "titleDisappearAnimation";
	private string strShowAnimation = "titleShowAnimation";
	
	void Awake()
	{
		LoadFirstPageUI();
	}
	
	private void LoadFirstPageUI()
	{
		// Loaded only once; later calls reuse the same object.
		if(this.objFirstPageUI == null)
		{
			this.objFirstPageUI = Instantiate(Resources.Load("UI/FirstPageUI",typeof(GameObject))) as GameObject;
			this.objFirstPageUI.name = "FirstPageUI";
			this.objFirstPageUI.SetActiveRecursively(false);
		}
	}
	
	
	//激活首页UI
	private void EnableFirstPageUI()
	{
		LoadFirstPageUI();
		this.objFirstPageUI.SetActiveRecursively(true);
		UIFirstPage firstPage = null;
		// Uses the registered UIFirstPage instance if there is one, otherwise the component on the
		// loaded object.
		if(UIFirstPage.instance != null)
		{
			UIFirstPage.instance.ShowOrHideNetworkFlag();	
		}
		else
		{
			firstPage = this.objFirstPageUI.GetComponent<UIFirstPage>();
			firstPage.ShowOrHideNetworkFlag();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		rectOriSize = gameObject.guiTexture.pixelInset;
		colorOriTransparent = gameObject.guiTexture.color;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bPlayShowAnimation)
		{
			// Restores the saved inset and colour before replaying, and clears the end flag so the
			// first page is enabled again for this play.
			gameObject.guiTexture.pixelInset = rectOriSize;
			gameObject.guiTexture.color = colorOriTransparent;
			gameObject.animation.Play(strShowAnimation);
			bPlayShowAnimation = false;
			bEndPlayShowAnimation = false;
		}
		// The end flag makes this fire once per play, as soon as the show animation passes 60
		// percent.
		if(gameObject.animation[strShowAnimation].normalizedTime > 0.6f && !bEndPlayShowAnimation)
		{
			EnableFirstPageUI();
			bEndPlayShowAnimation = true;
		}
		
		if(bPlayDisappear)
		{
			gameObject.animation.Play(strDisappearAnimation);
			// Deactivates the title 1.5 seconds after the disappear animation starts.
			Invoke("UnactiveMySelf",1.5f);
			bPlayDisappear = false;
		}
	}
	
	void UnactiveMySelf()
	{
		gameObject.SetActiveRecursively(false);
	}
}
