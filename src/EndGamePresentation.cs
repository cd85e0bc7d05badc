/*
 * Full-screen overlay that closes on one tap. Start takes the direct child "blackBackground" and
 * Init runs; findTransform turns that child into a button, and every touch is accepted. A click
 * disables the tutorial's current UI, hides this object tree and removes this component, but only
 * while a CTutorialBaseOperation instance exists.
 */
using UnityEngine;

public class EndGamePresentation : UI_Logic {
	private GameObject oFullScreen;

	private ClickButton clickbtnFullScreen;
	private ClickButton clickbtnScreenDown;
	// Use this for initialization
	void Start () {
		// FindChild searches direct children only; if "blackBackground" is absent, reading
		// .gameObject throws before Init runs.
		oFullScreen = (gameObject.transform.FindChild("blackBackground")).gameObject;
		Init();
	}
	
	public override void findTransform ()
	{
		clickbtnFullScreen = oFullScreen.AddComponent<ClickButton>();
		clickbtnFullScreen.m_iSign = (int)SIGN_UI.SIGN_ENDGAME_FULLSCREEN;
		commonClickBtnDelegateSet(clickbtnFullScreen);
	}
	
	//	1.判断是否触碰到UI
	//	-1：不处理
	//	true：处理
	//	false：不处理
	public override bool commonTouchButton( BaseButton baseObj )
	{
		int iSign = baseObj.m_iSign;
		switch( iSign )
		{
		case (int)SIGN_UI.SIGN_ENDGAME_FULLSCREEN:
			break;
		default:
			break;
		}
		return true;
	}
	//	2.处理点击逻辑，点击到UI后才执行的按键
	//	-1：不处理
	//	非-1：传入 数字作为Btn的标识符
	public override void commonClickButton( BaseButton baseObj)
	{
		int iSign = baseObj.m_iSign;
		switch( iSign )
		{
		case (int)SIGN_UI.SIGN_ENDGAME_FULLSCREEN:
			// With no tutorial instance the tap does nothing and the overlay stays up.
			if(CTutorialBaseOperation.instance != null)
			{
				CTutorialBaseOperation.instance.DisableCurUI();
				gameObject.SetActiveRecursively(false);
				Destroy(this);
			}
			break;
		default:
			break;
		}
	}
	//	3.处理拖拽事件，拖拽时候的事件
	public override void commonDragButton( BaseButton baseObj )
	{
		int iSign = baseObj.m_iSign;
		switch( iSign )
		{
		default:
			break;
		}
	}
	//	4.处理释放事件
	public override void commonLeaveButton( BaseButton baseObj )
	{
		int iSign = baseObj.m_iSign;
		switch( iSign )
		{
		default:
			break;
		}
	}
}
