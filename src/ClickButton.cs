/*
 * Turns mouse or touch input into press, click and leave callbacks for one GUITexture button,
 * polled every frame. m_euNewOpState moves from WAIT to TOUCH or MOVE when a press is accepted,
 * and back to WAIT through leave(), either after a click or when input leaves the hit rectangle.
 * The pressed look comes from swapping the insets captured by BaseButton. touchDelegate,
 * clickDelegate and leaveDelegate are called without checks, so they must be set, usually by
 * UI_Logic.commonClickBtnDelegateSet, before input reaches the button.
 */
using UnityEngine;

public class ClickButton : BaseButton {	
	void Start () { 
        this.m_euOldOpState = EuOpertaeState.ENUM_WAIT;
		this.m_euNewOpState = EuOpertaeState.ENUM_WAIT;
	}

    void Update() {	
		// While the global UI lock is set, no input is read and the state stays as it is, so a
		// held press is neither clicked nor released until the lock clears.
		if (ShiftUiWithBackground.g_bLockUI)
		{
			return;
		}
		
		// Every platform except Android is read through the mouse.
		if (Application.platform != RuntimePlatform.Android)
		{
			NoAndroidInput();
		}
		else 
		{
			AndroidInput();
		}
	}
	
	void NoAndroidInput() {
		if (IsInArea(Input.mousePosition))
		{
			// touch() runs only when its button test passes. On the press frame it shrinks the
			// image and asks the handler, and a refusal keeps the state at WAIT.
			if (Input.GetMouseButtonDown(0) && touch())
			{
				if (EuOpertaeState.ENUM_WAIT == m_euNewOpState)
				{
					m_euNewOpState = EuOpertaeState.ENUM_TOUCH;
				}
			}
			else if (Input.GetMouseButtonUp(0) && touch())
			{
				// touch() runs again on the release frame before the click, so the touch handler
				// gets one more call.
				if (m_euNewOpState == EuOpertaeState.ENUM_TOUCH || m_euNewOpState == EuOpertaeState.ENUM_MOVE)
				{
					m_euNewOpState = EuOpertaeState.ENUM_CLICK;
					click();
				}
			}
			else if (Input.GetMouseButton(0) && touch())
			{
				// touch() runs on every held frame. From WAIT this arms the button as MOVE, so a
				// press that started elsewhere and slid in still clicks on release.
				if (EuOpertaeState.ENUM_WAIT == m_euNewOpState)
				{
					m_euNewOpState = EuOpertaeState.ENUM_MOVE;
				}
			}
		}
		else
		{
			// The pointer is outside, so an armed button is released through leave() without a
			// click.
			if (m_euNewOpState == EuOpertaeState.ENUM_TOUCH || m_euNewOpState == EuOpertaeState.ENUM_MOVE)
			{
				leave();
			}
		}
	}
	
	void AndroidInput()
	{
		// No fingers are down, so any armed button is released without clicking.
		if (Input.touchCount <= 0)
		{
			if (m_euNewOpState == EuOpertaeState.ENUM_TOUCH || m_euNewOpState == EuOpertaeState.ENUM_MOVE)
			{
				leave();
			}
			
			return;
		}
		
		bool bIsTouch = false;
		// Any touch inside the area counts and touches elsewhere are ignored. If none lands
		// inside, the button is released below.
		for (int i=0; i<Input.touches.Length; i++)
		{
			Touch touch = Input.touches[i];
			if (IsInArea(touch.position))
			{
				bIsTouch = true;
				switch (touch.phase)
				{
					case TouchPhase.Began:
						if (EuOpertaeState.ENUM_WAIT == m_euNewOpState) {
							if (this.touch()) {
								m_euNewOpState = EuOpertaeState.ENUM_TOUCH;	// 手指接触到屏幕，按钮显示动画效果
							}
						}
						break;
					
					case TouchPhase.Moved:
						// A finger sliding onto the button from WAIT arms it as MOVE.
						if (EuOpertaeState.ENUM_WAIT == m_euNewOpState) {
							if (this.touch()) {
								m_euNewOpState = EuOpertaeState.ENUM_MOVE;	// 手指在屏幕上移动
							}
						}
						break;
					
					case TouchPhase.Stationary:
						// The return value is ignored: this only reapplies the pressed inset and
						// notifies the handler while the finger rests.
						if (m_euNewOpState == EuOpertaeState.ENUM_TOUCH ||
							m_euNewOpState == EuOpertaeState.ENUM_MOVE) {
							this.touch() ;					// 手指在屏幕上接触
						}
						break;
					
					case TouchPhase.Ended:
					// Canceled is handled like Ended, so a cancelled touch still clicks an armed
					// button.
					case TouchPhase.Canceled:
						if (m_euNewOpState == EuOpertaeState.ENUM_TOUCH ||
							m_euNewOpState == EuOpertaeState.ENUM_MOVE) {
							// CLICK lasts only during the click callback, because leave() inside
							// click() resets the state to WAIT.
							m_euNewOpState = EuOpertaeState.ENUM_CLICK;
							this.click();
						}
						break;
				}
			}
		}
		
		if (bIsTouch == false)
		{
			if (m_euNewOpState == EuOpertaeState.ENUM_TOUCH || m_euNewOpState == EuOpertaeState.ENUM_MOVE)
			{
				leave();
			}
		}
	}

    bool touch() {
		// The pressed inset is applied before the handler runs, then reverted if the handler
		// refuses.
		this.guiTexture.pixelInset = this.rectPixelinsetDown;
		if (touchDelegate(this)) {
			return true;
		}
		
		this.guiTexture.pixelInset = this.rectPixelinsetUp;
		return false;
    }
	
	void click() {
		// Every click is followed by the leave callback, which restores the image and resets the
		// state.
		clickDelegate(this);
		leave();
    }

    void leave() {
		guiTexture.pixelInset = rectPixelinsetUp;
		leaveDelegate(this);
		
		reset();
    }

    void reset() {
        m_euNewOpState = EuOpertaeState.ENUM_WAIT;
    }
}
