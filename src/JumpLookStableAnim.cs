/*
 * Makes the host object a clickable control whose click sets EnterStableOfCamera.bJumpLookStable
 * to true. findTransform adds a ClickButton tagged TAG_ENTER_STABLE and passes it through the
 * shared delegate setup. The touch, drag and leave handlers have no case for that tag and do
 * nothing.
 */
using UnityEngine;

public class JumpLookStableAnim : UI_Logic
{
	private ClickButton clickbtnJump;

	public JumpLookStableAnim()
	{
	}

	private void Start()
	{
		Init();
	}

	#region main

	//找到所有的控制控件
	public override void findTransform()
	{
		clickbtnJump = gameObject.AddComponent<ClickButton>();
		// Every handler below recognises this button by this tag, so the case in commonClickButton
		// must use the same value.
		clickbtnJump.m_iSign = (int)JumpLookStableAnim.tagTag.TAG_ENTER_STABLE;

		//下面的公共设置操作很重要
		commomClickSet(clickbtnJump);
	}

	//设置公共代码
	private void commomClickSet(ClickButton btn)
	{
		commonClickBtnDelegateSet(btn);
	}


	public override bool commonTouchButton(BaseButton baseObj)
	{
		int iSign = baseObj.m_iSign;

		switch (iSign)
		{
			//特殊处理
			default: break;
		}
		// Returns true for every tag, since no case is handled.
		return true;
	}

	/// <summary>
	/// 用于处理按钮 修改按钮状态的
	/// </summary>
	/// <param name="baseObj"></param>
	public override void commonDragButton(BaseButton baseObj)
	{
		int iSign = baseObj.m_iSign;

		switch (iSign)
		{
			//如果有特殊的处理
			default: break;
		}
	}

	//相当于单机
	public override void commonClickButton(BaseButton baseObj)
	{
		int iSign = baseObj.m_iSign;

		switch (iSign)
		{
			case (int)JumpLookStableAnim.tagTag.TAG_ENTER_STABLE:
				// Only a static flag is raised here, and nothing in this class resets it.
				EnterStableOfCamera.bJumpLookStable = true;
				break;

			default: break;
		}
	}

	//离开
	public override void commonLeaveButton(BaseButton baseObj)
	{
		int iSign = baseObj.m_iSign;

		switch (iSign)
		{
			default: break;
		}
	}
	#endregion




	public enum tagTag
	{
		TAG_ENTER_STABLE = 160,
	};

}
