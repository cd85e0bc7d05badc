/*
 * Turns this object into one button that is active only before the race starts. Clicking it sets
 * bJumpToStarAnimation on the main camera's CTPCamera and hides the object. Update also hides it
 * once that camera's sCurPlayAnimationNum reaches 2 or the race state becomes racing.
 */
using UnityEngine;

public class JumpBeginAnimation : UI_Logic 
{
	ClickButton clickbtnJump;
	void Start()
	{
		Init();
	}
	
	void Update()
	{
		if (Camera.mainCamera.GetComponent<CTPCamera>().sCurPlayAnimationNum >= 2
			 || GameLogic.m_euRaceState == EuRaceState.racing)
		{
			base.gameObject.SetActiveRecursively(false);
		}
	}
	
	public override void findTransform()
	{
		// The ClickButton is added to this object itself. Its jump sign is the value
		// commonClickButton switches on.
		clickbtnJump = base.gameObject.AddComponent<ClickButton>();
		clickbtnJump.m_iSign = (int)EuGamingUIButtonSign.enum_type_jump;
		commomClickSet(clickbtnJump);
	}
	
	void commomClickSet(ClickButton btn)
	{
		commonClickBtnDelegateSet(btn);
	}
	
	public override bool commonTouchButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		case (int)EuGamingUIButtonSign.enum_type_jump: break;
		default: break;
		}
		return true;
	}
	
	public override void commonDragButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		case (int)EuGamingUIButtonSign.enum_type_jump: break;
		default: break;
		}
	}
	
	public override void commonClickButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		case (int)EuGamingUIButtonSign.enum_type_jump:
		{
			// The flag is set before this object is deactivated, so the camera receives it even
			// though the button disappears in the same call.
			Camera.mainCamera.GetComponent<CTPCamera>().bJumpToStarAnimation = true;
			base.gameObject.SetActiveRecursively(false);
		}
		break;
		default: break;
		}
	}
	
	public override void commonLeaveButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		case (int)EuGamingUIButtonSign.enum_type_jump: break;
		default: break;
		}
	}
}
