/*
 * Base for a screen that wires its GUITexture buttons to its own handlers. Init calls
 * findTransform, where a subclass finds its child buttons, gives each a UI_Sign value and passes
 * it to commonClickBtnDelegateSet. The button then calls back into the touch, leave and click
 * methods.
 */
using UnityEngine;

public abstract class UI_Logic : MonoBehaviour {
	public bool bDisplayChildUI = false;
	
	public void Init() {
		findTransform();
	}
	
	public abstract void findTransform();	
	/// <summary>
	/// Returning false rejects the press, and ClickButton restores the up image.
	/// </summary>
	public abstract bool commonTouchButton(BaseButton baseObj);
	/// <summary>
	/// Empty default, so subclasses may skip drag handling.
	/// </summary>
	public virtual void commonDragButton(BaseButton baseObj){
	}
	public abstract void commonLeaveButton(BaseButton baseObj);
	public abstract void commonClickButton(BaseButton baseObj);
	
	//  设置为 鼠标点击事件 （点击事件里包括了触摸，移动，停在，离开事件）
	public void commonClickBtnDelegateSet(BaseButton baseObj) {
		baseObj.clickDelegate = commonClickButton;
		baseObj.touchDelegate = commonTouchButton;
		baseObj.dragDelegate = commonDragButton;
		baseObj.leaveDelegate = commonLeaveButton;
    }
	
	//  返回键检测
	public bool InputAndroidEscape() {
		if (Application.platform == RuntimePlatform.Android) {
	        if (Input.GetKeyUp(KeyCode.Escape)) {
				return true;
			}
		} else {
	        if (Input.GetKeyUp(KeyCode.Escape)) {
				return true;
			}
		}
		
		return false;
    }
}
