/*
 * Holds the shared state of a GUITexture button: the screen rectangle used for hit tests, the
 * normal and 90% pixel insets shown when released and pressed, an integer sign that identifies it,
 * and the callbacks that a subclass such as ClickButton fires. Awake captures the rectangle and
 * insets once, and ResetRect or UpdateRectData must run again after the texture moves or resizes.
 */
using UnityEngine;

public class BaseButton : MonoBehaviour {
	
	/// <summary>
	/// The touch callback returns whether the press is accepted, and ClickButton keeps the pressed
	/// inset only on true.
	/// </summary>
	public delegate bool TouchButton(BaseButton obj);
	public delegate void ClickButton(BaseButton obj);
	public delegate void LeaveButton(BaseButton obj);
	public delegate void DragButton(BaseButton obj);
	
    public enum EuOpertaeState{
        ENUM_WAIT,
        ENUM_TOUCH,
        ENUM_MOVE,
        ENUM_CLICK,
        ENUM_DRAG,
    }
	
	
	public EuOpertaeState m_euOldOpState;
	public EuOpertaeState m_euNewOpState;
	/// <summary>
	/// Compared against UI_Sign constants in click handlers to tell buttons apart.
	/// </summary>
	public int m_iSign;
	/// <summary>
	/// Screen-space hit area with a bottom-left origin, the same space as mouse and touch
	/// positions.
	/// </summary>
	public Rect rect;
	public TouchButton touchDelegate;
	public LeaveButton leaveDelegate;
	public DragButton dragDelegate;
	public ClickButton clickDelegate;
	
	public Rect rectPixelinsetDown;
	public Rect rectPixelinsetUp;
	private float fDownScale = 0.9f;
	
	void Awake() {
		ResetRect();
	}
	
	public void ResetRect()
	{
		rect = guiTexture.GetScreenRect();
		
		rectPixelinsetUp = guiTexture.pixelInset;
		
		//按下的效果（缩小10%）
		rectPixelinsetDown.x = rectPixelinsetUp.x * fDownScale;
		// Example: an up inset of (-50, -20, 100, 40) gives (-45, -18, 90, 36). Scaling x and y as
		// well keeps an inset centred on the anchor centred.
		rectPixelinsetDown.y = rectPixelinsetUp.y * fDownScale;
		rectPixelinsetDown.width = rectPixelinsetUp.width * fDownScale;
		rectPixelinsetDown.height = rectPixelinsetUp.height * fDownScale;
	}
	
	//ExtraRect扩大比率，范围0~1
	public void ExtraRect(float l_width,float r_width,float t_height,float d_height)
	{
		// Arguments are fractions of the screen, so 0.05 on an 800-pixel-wide screen widens that
		// side by 40 pixels.
		l_width *= Screen.width;
		r_width *= Screen.width;
		t_height *= Screen.height;
		d_height *= Screen.height;
		
		rect.xMin -= l_width;
		rect.xMax += r_width;
		// Screen y grows upward, so the bottom margin lowers yMin and the top margin raises yMax.
		// A later ResetRect or UpdateRectData discards this enlargement.
		rect.yMin -= d_height;
		rect.yMax += t_height;
	}
	
	/// <summary>
	/// Same steps as ResetRect. Call it while the button shows its up inset, otherwise the pressed
	/// inset is recorded as the up inset.
	/// </summary>
	public void UpdateRectData() {
		rect = guiTexture.GetScreenRect();
	
		rectPixelinsetUp = guiTexture.pixelInset;
		
		//按下的效果（缩小10%）
		rectPixelinsetDown.x = rectPixelinsetUp.x * fDownScale;
		rectPixelinsetDown.y = rectPixelinsetUp.y * fDownScale;
		rectPixelinsetDown.width = rectPixelinsetUp.width * fDownScale;
		rectPixelinsetDown.height = rectPixelinsetUp.height * fDownScale;
	}
	
	
	/// <summary>
	/// Strict comparisons, so a point exactly on an edge counts as outside.
	/// </summary>
	public bool IsInArea(Vector2 vtPoint) {
        return (vtPoint.x > rect.xMin && vtPoint.x < rect.xMax &&
                vtPoint.y > rect.yMin && vtPoint.y < rect.yMax );
    }	
}
