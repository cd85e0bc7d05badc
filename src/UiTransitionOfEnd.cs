/*
 * Puts a single touch prompt between the race and the results screen. Start hides the gaming UI
 * and then runs Init. Clicking the child named touch activates gameEndUIObj and deactivates this
 * object, so the two screens swap in one click. The other handlers only return true or do nothing.
 */
using System;

using UnityEngine;

public class UiTransitionOfEnd : UI_Logic 
{
    const string TOUCH = "touch";

    public GameObject objGamingUI;
	public GameObject gameEndUIObj;

	ClickButton clickbtnTouch;

    void Start()
    {
		objGamingUI.SetActiveRecursively(false);
        Init();
    }
	public override void findTransform()
	{
		// GetComponentInChildren<Transform> returns this object's own Transform, and iterating it
		// yields direct children, so touch must be an immediate child.
		foreach (Transform objTransform in base.gameObject.GetComponentInChildren<Transform>())
        {
            if (TOUCH.Equals(objTransform.gameObject.name))
            {
                clickbtnTouch = objTransform.gameObject.AddComponent<ClickButton>();
                clickbtnTouch.m_iSign = (int)EuGamingUIButtonSign.enum_type_touch;
                commonClickbtnSet(clickbtnTouch);
            }
        }
	}
	
	void commonClickbtnSet(ClickButton objBtn)
	{
		commonClickBtnDelegateSet(objBtn);
	}
	
	public override bool commonTouchButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		case (int)EuGamingUIButtonSign.enum_type_touch: break;
		default: break;
		}
		return true;
	}
	
	public override void commonDragButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		case (int)EuGamingUIButtonSign.enum_type_touch: break;
		default: break;
		}
	}
	
	public override void commonClickButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
		case (int)EuGamingUIButtonSign.enum_type_touch:
		{
			// The end UI is activated before this object is deactivated, so the screen never goes
			// empty between the two.
			gameEndUIObj.SetActiveRecursively(true);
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
		case (int)EuGamingUIButtonSign.enum_type_touch: break;
		default: break;
		}
	}
}
