/*
 * Drives the credits panel that the settings panel opens (DynamicLoadUI loads it from "UI/CreditsUI").
 * Start calls Init, which finds the child named cancel and attaches a click handler tagged with
 * UI_Sign.CREDIT_UI_CANCEL. Cancel or the back key clears the settings panel's bDisplayChildUI,
 * so it takes input again, and hides this panel through DynamicLoadUI.
 */
using UnityEngine;

public class CreditsUI : UI_Logic {

	ClickButton clickbtnCancel;

	void Start(){
		Init();
	}

	public override void findTransform(){

		Transform[] childs = GetComponentsInChildren<Transform>();

		for(int i = 0, length = childs.Length; i < length; i++){
			if(childs[i].name.Equals("cancel"))
			{
				clickbtnCancel = childs[i].gameObject.AddComponent<ClickButton>();
				clickbtnCancel.m_iSign = UI_Sign.CREDIT_UI_CANCEL ;
				commonClickBtnDelegateSet(clickbtnCancel) ;
			}
		}
	}

	public override bool commonTouchButton(BaseButton baseObj)
	{
		return true;
	}

	void Update()
	{
		// 返回键看成点击“取消”按钮
		if(InputAndroidEscape()){
			OnCancel();
		}
	}

	void OnCancel()
	{
		UiCenter.instance.bDisplayChildUI = false ;
		DynamicLoadUI.instance.InactiveCreditsUI() ;
	}

	public override void commonClickButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{
			case UI_Sign.CREDIT_UI_CANCEL:
				OnCancel() ;
			break ;
		}
	}

	public override void commonLeaveButton(BaseButton baseObj)
	{

	}

	public override void commonDragButton(BaseButton baseObj)
	{

	}

}
